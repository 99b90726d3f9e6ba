// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// An error that the stand-in's engine raises where SQL Server would raise one: its number and text
// follow SQL Server's, so that callers matching messages (011's DatabaseBackupPerformer) see them.
using System;
using System.Runtime.Serialization;

namespace Microsoft.SqlServer.Management.Smo
{
    [Serializable]
    internal sealed class StandInSqlError : Exception
    {
        public StandInSqlError(int number, string message)
            : base(message)
        {
            Number = number;
        }

        public StandInSqlError(int number, string message, Exception inner)
            : base(message, inner)
        {
            Number = number;
        }

        private StandInSqlError(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Number = info.GetInt32("Number");
        }

        public int Number { get; private set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Number", Number);
        }

        /// <summary>
        /// An error that ends a statement: SQL Server adds the "is terminating abnormally" line.
        /// </summary>
        public static StandInSqlError Terminating(int number, string message, string statement)
        {
            return new StandInSqlError(number, message + Environment.NewLine + statement + " is terminating abnormally.");
        }
    }
}
