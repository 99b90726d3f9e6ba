/*
 * Hands out a connection helper on request; the provider itself is disposable.
 */
using System;

namespace DatabaseCommonTools
{
    public interface ISQLiteConnectionProvider : IDisposable
    {
        SQLiteConnectionHelper GetConnectionHelper();
    }
}
