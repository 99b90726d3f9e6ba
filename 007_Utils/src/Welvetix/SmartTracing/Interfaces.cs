/*
 * Delegate that returns a Stream for a given file name.
 */
using System.IO;

namespace Welvetix.SmartTracing
{
    public delegate Stream StreamObtainer(string fileName);
}
