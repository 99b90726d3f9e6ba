using System;
using System.IO;
using System.Text.RegularExpressions;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using RalvoRix.Paths;

namespace JalraNia.DataElements
{
    /// <summary>
    /// A stored filter. For files it can refuse system files, hidden files and the Internet
    /// Explorer cache, and it permits or denies files by their names; for SQL Server tasks it
    /// permits or denies databases by their names. A name list is masks such as "*.tmp" or plain
    /// extensions such as "tmp", separated by ';', ',' or spaces. With FilterType NoFilter the list
    /// is not used.
    /// </summary>
    [Serializable]
    public class FilterData : ProfiledItem, IFileFilter
    {
        private static readonly char[] Separators = { ';', ',', ' ', '\t', '\r', '\n' };
        private const string IETemporaryFilesFolder = "Temporary Internet Files";

        public FilterData(long id, bool isDefaultFilter)
            : base(id, isDefaultFilter)
        {
            ExtensionFilter = string.Empty;
            SQLServerExtensionFilter = string.Empty;
        }

        public bool SystemFilesDeny { get; set; }

        public bool HiddenFilesDeny { get; set; }

        public bool IETempBackupDeny { get; set; }

        public FilterType FilterType { get; set; }

        public string ExtensionFilter { get; set; }

        public FilterType SQLServerFilterType { get; set; }

        public string SQLServerExtensionFilter { get; set; }

        public long Id
        {
            get { return ProfileId; }
        }

        public bool Allow(IBardLocalPath path, IFSInfo fileInfo)
        {
            if (fileInfo != null)
            {
                FileAttributes attributes = fileInfo.Attributes;
                if (SystemFilesDeny && (attributes & FileAttributes.System) == FileAttributes.System)
                {
                    return false;
                }
                if (HiddenFilesDeny && (attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                {
                    return false;
                }
                // Folders are only refused for their attributes: the name list is for files.
                if ((attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    return !(IETempBackupDeny && IsInIETemporaryFiles(path));
                }
            }

            if (IETempBackupDeny && IsInIETemporaryFiles(path))
            {
                return false;
            }

            string name = fileInfo != null && fileInfo.Name != null ? fileInfo.Name : NameOf(path);
            return PassesList(FilterType, ExtensionFilter, name, true);
        }

        public bool Allow(string databaseName)
        {
            return PassesList(SQLServerFilterType, SQLServerExtensionFilter, databaseName, false);
        }

        public override object Clone()
        {
            var copy = new FilterData(ProfileId, IsDefaultProfile);
            CopyTo(copy);
            return copy;
        }

        public override void CopyTo(ProfiledItem target)
        {
            base.CopyTo(target);
            var filter = target as FilterData;
            if (filter != null)
            {
                filter.SystemFilesDeny = SystemFilesDeny;
                filter.HiddenFilesDeny = HiddenFilesDeny;
                filter.IETempBackupDeny = IETempBackupDeny;
                filter.FilterType = FilterType;
                filter.ExtensionFilter = ExtensionFilter;
                filter.SQLServerFilterType = SQLServerFilterType;
                filter.SQLServerExtensionFilter = SQLServerExtensionFilter;
            }
        }

        private static bool PassesList(FilterType type, string list, string name, bool extensionsAllowed)
        {
            if (type == FilterType.NoFilter)
            {
                return true;
            }

            bool matches = Matches(list, name ?? string.Empty, extensionsAllowed);
            return type == FilterType.Permit ? matches : !matches;
        }

        private static bool Matches(string list, string name, bool extensionsAllowed)
        {
            if (string.IsNullOrEmpty(list))
            {
                return false;
            }

            foreach (string entry in list.Split(Separators, StringSplitOptions.RemoveEmptyEntries))
            {
                string mask = entry;
                // A plain extension ("tmp" or ".tmp") stands for "*.tmp".
                if (extensionsAllowed && mask.IndexOfAny(new[] { '*', '?' }) < 0)
                {
                    mask = "*." + mask.TrimStart('.');
                }

                string pattern = "^" + Regex.Escape(mask).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
                if (Regex.IsMatch(name, pattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsInIETemporaryFiles(IBardLocalPath path)
        {
            return path != null && path.FullPath.IndexOf(IETemporaryFilesFolder, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static string NameOf(IBardLocalPath path)
        {
            return path == null ? string.Empty : path.GetFileName();
        }
    }
}
