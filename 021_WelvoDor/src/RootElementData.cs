/*
 * Holds one synchronization root, pairing a local path with a remote target path plus backup
 * settings such as the encryption value, compression, VSS, hashsum, schedule, filter, credentials,
 * database id and two-way sync. Static helpers pick roots out of a collection by whether a given
 * local or remote path is their ancestor or descendant. IsValidChildOf checks that a nested root
 * mirrors its parent's local-to-remote mapping. GetRootNodesBetween needs that check to pass
 * before it builds the intermediate roots linking a parent to a child.
 */
using System;
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using RalvoRix.Paths;

namespace WelvoDor
{
    [Serializable]
    public class RootElementData : ISynchronizationRoot, IBackupTask
    {
        private CymeVelLocalPath _localPath;
        private CymeVelVisualRemotePath _remotePath;
        private Int64 _filterID;
        private Int64? _scheduleID;
        /// <summary>
        /// Stored as a number; the bool constructor maps true to 1 and false to 0.
        /// </summary>
        private Int64 _encrypted;
        private bool _forceVSS = false;
        private bool _compression;
        private int? _credentialsId;
        private bool _forceHashsum = false;

        public bool Compression
        {
            get { return _compression; }
            set { _compression = value; }
        }

        public bool Accept(BackupTaskVisitor visitor)
        {
            // The cast makes overload resolution treat this object as an ISynchronizationRoot, and
            // the visitor's result is returned unchanged.
            return visitor.Visit((ISynchronizationRoot)this);
        }

        public CymeVelLocalPath LocalPath
        {
            get { return _localPath; }
        }

        public Int64 Encrypted
        {
            get { return _encrypted; }
            set { _encrypted = value; }
        }

        public CymeVelVisualRemotePath TargetRemotePath
        {
            get { return _remotePath; }
        }

        public Int64? ScheduleID
        {
            get { return _scheduleID; }
            set { _scheduleID = value; }
        }

        public Int64 FilterID
        {
            get { return _filterID; }
            set { _filterID = value; }
        }

        /// <summary>
        /// Name is the local full path; the local path has no setter, so it is fixed at
        /// construction.
        /// </summary>
        public string Name
        {
            get { return _localPath.FullPath; }
        }

        public bool ForceVSS
        {
            get { return _forceVSS; }
            set { _forceVSS = value; }
        }

        public bool ForceHashsum
        {
            get { return _forceHashsum; }
            set { _forceHashsum = value; }
        }

        public Int64? DatabaseID { get; set; }

        public int? CredentialsId
        {
            get { return _credentialsId; }
            set { _credentialsId = value; }
        }

        public bool TwoWaySync { get; set; }

        /// <summary>
        /// Every setting except the two paths keeps its default: encryption and FilterID 0, the
        /// flags false, the ids null; GetRootNodesBetween builds its intermediate roots this way.
        /// </summary>
        public RootElementData(CymeVelLocalPath localPath, CymeVelVisualRemotePath remotePath)
        {
            _localPath = localPath;
            _remotePath = remotePath;
        }

        /// <summary>
        /// FilterID and ForceHashsum are not parameters here and keep their defaults of 0 and
        /// false.
        /// </summary>
        public RootElementData(CymeVelLocalPath localPath, CymeVelVisualRemotePath remotePath,
            Int64 encrypted, Boolean compressPackages, Boolean forceVSS, Int64? databaseId, Int64? scheduleId,
            int? credentialsId, bool twoWaySync)
            : this(localPath, remotePath)
        {
            _encrypted = encrypted;
            _compression = compressPackages;
            _forceVSS = forceVSS;
            _scheduleID = scheduleId;
            _credentialsId = credentialsId;
            TwoWaySync = twoWaySync;
           
            DatabaseID = databaseId;
        }

        public RootElementData(CymeVelLocalPath localPath, CymeVelVisualRemotePath remotePath,
            bool encrypted, bool compressPackages, bool forceVSS, Int64? databaseId, Int64? scheduleId, int? credentialsId, bool twoWaySync)
            : this(localPath, remotePath, encrypted ? 1 : 0, compressPackages, forceVSS, databaseId, scheduleId, credentialsId, twoWaySync)
        {
        }
        /// <summary>
        /// Returns true only when the parent is non-null, both its paths are ancestors of this
        /// root's paths, and the local tail below the parent equals the remote tail below the
        /// parent's remote path.
        /// </summary>
        internal bool IsValidChildOf(RootElementData rootNode)
        {
            if (rootNode == null)
            {
                return false;
            }

            if (!rootNode.LocalPath.IsAncestorOf(this.LocalPath))
            {
                return false;
            }

            if (!rootNode.TargetRemotePath.IsAncestorOf(this.TargetRemotePath))
            {
                return false;
            }

            // check if child is actually valid child
            Int32 iParent = rootNode.LocalPath.PathElements.Length;
            // Both counts then serve as starting indexes into this root's element arrays, so the
            // loop walks the two tails in step.
            Int32 iRemoteParent = rootNode.TargetRemotePath.PathElements.Length;
            
            // The local tail below the parent must repeat the remote tail element by element. For
            // example, parent local C:\Data with remote /Backup, and child local C:\Data\A\B,
            // needs child remote /Backup/A/B. Tails of different lengths are not valid children.
            if (this.LocalPath.PathElements.Length - iParent !=
                this.TargetRemotePath.PathElements.Length - iRemoteParent)
            {
                return false;
            }

            while (iParent < this.LocalPath.PathElements.Length)
            {
                // Elements are compared pairwise at the same offset within each tail; the first
                // mismatch rejects the child.
                if (this.LocalPath.PathElements[iParent] !=
                    this.TargetRemotePath.PathElements[iRemoteParent])
                {
                    return false;
                }

                iParent++;
                iRemoteParent++;
            }
            return true;
        }

        /// <summary>
        /// Collects, into a new list, the roots whose local path has pathToElement as an ancestor;
        /// the input is not modified and an empty input gives an empty list.
        /// </summary>
        internal static ICollection<RootElementData> FilterChildrenRootElementsByLocalPath(
                                  ICollection<RootElementData> rootNodes, CymeVelLocalPath pathToElement)
        {
            ICollection<RootElementData> result = new List<RootElementData>();

            foreach (RootElementData rootElement in rootNodes)
            {
                if (pathToElement.IsAncestorOf(rootElement.LocalPath))
                {
                    result.Add(rootElement);
                }
            }

            return result;
        }

        /// <summary>
        /// The reverse direction: keeps roots whose own local path is an ancestor of pathToElement.
        /// </summary>
        internal static ICollection<RootElementData> FilterParentRootElementsByLocalPath(
                                  ICollection<RootElementData> rootNodes, CymeVelLocalPath pathToElement)
        {
            ICollection<RootElementData> result = new List<RootElementData>();

            foreach (RootElementData rootElement in rootNodes)
            {
                if (rootElement.LocalPath.IsAncestorOf(pathToElement))
                {
                    result.Add(rootElement);
                }
            }

            return result;
        }

        /// <summary>
        /// At most one root may cover a remote path; none gives null, and two or more throw a plain
        /// Exception once all roots have been scanned.
        /// </summary>
        internal static RootElementData GetParentRootElementByRemotePath(
                                  ICollection<RootElementData> rootNodes, CymeVelVisualRemotePath remotePathToElement)
        {
            List<RootElementData> result = new List<RootElementData>();

            foreach (RootElementData rootElement in rootNodes)
            {
                if (rootElement.TargetRemotePath.IsAncestorOf(remotePathToElement))
                {
                    result.Add(rootElement);
                }
            }

            RootElementData rootNode = null;

            if (result.Count > 1)
            {
                throw new Exception("Many parent root nodes found!");
            }

            if (result.Count == 1)
            {
                rootNode = result[0];
            }

            return rootNode;
        }

        /// <summary>
        /// Remote-path counterpart of FilterChildrenRootElementsByLocalPath, keeping roots whose
        /// target lies under remotePathToElement.
        /// </summary>
        internal static ICollection<RootElementData> FilterChildrenRootElementsByRemotePath(
                                  ICollection<RootElementData> rootNodes, CymeVelVisualRemotePath remotePathToElement)
        {
            ICollection<RootElementData> result = new List<RootElementData>();

            foreach (RootElementData rootElement in rootNodes)
            {
                if (remotePathToElement.IsAncestorOf(rootElement.TargetRemotePath))
                {
                    result.Add(rootElement);
                }
            }

            return result;
        }

        /// <summary>
        /// Throws ArgumentException unless childNode passes IsValidChildOf against parentNode, then
        /// returns the roots lying strictly between them, ordered from nearest the parent to
        /// nearest the child.
        /// </summary>
        internal static LinkedList<RootElementData> GetRootNodesBetween(RootElementData parentNode, RootElementData childNode)
        {
            if (!childNode.IsValidChildOf(parentNode))
            {
                throw new ArgumentException("Given elements are not in valid parent-child relation");
            }

            LinkedList<RootElementData> result = new LinkedList<RootElementData>();

            // find all root paths between them
            string[] childPathElements = childNode.TargetRemotePath.Split();

            string[] parentPathElements = parentNode.TargetRemotePath.Split();

            CymeVelLocalPath localPath = parentNode.LocalPath;
            CymeVelVisualRemotePath remotePath = parentNode.TargetRemotePath;

            // Starts just past the parent's elements and stops before the child's last element, so
            // neither endpoint is included. For example, if the parent splits into 1 element and
            // the child into 4, i takes 1 and 2, giving two roots: parent plus one name, then
            // parent plus two names.
            for (int i = parentPathElements.Length; i < childPathElements.Length - 1; i++)
            {
                // Both paths are extended with the remote element name; IsValidChildOf already
                // required the local tail to match the remote tail element by element.
                localPath = localPath.Combine(childPathElements[i]);
                remotePath = remotePath.Combine(childPathElements[i]);

                // Each intermediate root uses the two-argument constructor, so it inherits none of
                // the parent's settings.
                result.AddLast( new RootElementData(localPath, remotePath) );
            }

            return result;
        }
    }
}
