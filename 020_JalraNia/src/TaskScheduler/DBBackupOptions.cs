/*
 * Holds the database-backup settings a trigger carries: which kind of backup to run, what to do
 * when a differential backup cannot be made, and a legacy count. Triggers copy these settings
 * through Clone, which puts all three values into a new object. They compare them through Equals
 * and GetHashCode, which both use the same three fields, so equal options hash alike.
 */
namespace JalraNia.TaskScheduler
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using Utils;

    [Serializable]
    public class DBBackupOptions : ICloneable
    {
        /// <summary>
        /// Several names share one underlying value: Default, Alternate and FullWithChecking are
        /// all 0, the incremental names are 2 and the full names are 4. Equals and GetHashCode work
        /// on these values, so aliases of one value cannot be told apart.
        /// </summary>
        public enum DBBackupType
        {
            Alternate,
            Differential = 2,
            Full = 4,
            // Names the callers use: the default alternates full and differential backups as the
            // task's limit says; the forced ones always make one kind.
            Default = Alternate,
            FullWithChecking = Alternate,
            ForceIncremental = Differential,
            Incremental = Differential,
            Force = Full,
            FullOnly = Full
        }

        public enum DBBackupDifferentialBackupNotPossibleAction
        {
            /// <summary>
            /// Because DoFull is 0, a newly created options object holds it until the property is
            /// set.
            /// </summary>
            DoFull = 0,
            Skip = 1,
            // The name 011's backup servant uses.
            DoNotPerform = Skip
        }

        /// <summary>
        /// Binary serialization skips this field and XmlIgnore keeps its property out of XML, so
        /// neither form carries the count; only Clone and the setter pass it on.
        /// </summary>
        [NonSerialized]
        private int differentialBackupsCount = 3;

        private DBBackupOptions.DBBackupType _type;

        private DBBackupOptions.DBBackupDifferentialBackupNotPossibleAction _differentialBackupNotPossibleAction;

        public DBBackupOptions.DBBackupType Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        public DBBackupOptions.DBBackupDifferentialBackupNotPossibleAction DifferentialBackupNotPossibleAction
        {
            get
            {
                return this._differentialBackupNotPossibleAction;
            }
            set
            {
                this._differentialBackupNotPossibleAction = value;
            }
        }

        [XmlIgnore]
        [Obsolete("Do wywalenia przy najblizszej okazji")]
        public int DifferentialBackupsCount
        {
            get
            {
                return this.differentialBackupsCount;
            }
            set
            {
                this.differentialBackupsCount = value;
            }
        }

        public object Clone()
        {
            return new DBBackupOptions()
            {
                Type = this.Type,
                DifferentialBackupNotPossibleAction = this.DifferentialBackupNotPossibleAction,
                DifferentialBackupsCount = this.DifferentialBackupsCount
            };
        }

        private static EqualityHelper<DBBackupOptions>.EqualityHelperComparer<DBBackupOptions> equalityHelperForDBBackupOptions;

        private static bool EqualsForDBBackupOptions(DBBackupOptions lhs, DBBackupOptions rhs)
        {
            return lhs.DifferentialBackupNotPossibleAction == rhs.DifferentialBackupNotPossibleAction && lhs.differentialBackupsCount == rhs.differentialBackupsCount && lhs._type == rhs._type;
        }

        public override bool Equals(object obj)
        {
            // The comparer delegate is built on the first Equals call and kept in the static field
            // for later calls.
            if (DBBackupOptions.equalityHelperForDBBackupOptions == null)
            {
                DBBackupOptions.equalityHelperForDBBackupOptions = DBBackupOptions.EqualsForDBBackupOptions;
            }
            return EqualityHelper<DBBackupOptions>.Equals(this, obj, equalityHelperForDBBackupOptions);
        }

        public override int GetHashCode()
        {
            return EqualityHelper<DBBackupOptions>.GetHashCode(new object[]
            {
                this._differentialBackupNotPossibleAction,
                this.differentialBackupsCount,
                this._type
            });
        }
    }
}
