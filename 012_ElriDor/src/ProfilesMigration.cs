/*
 * Moves profile data from an older location into the current user data directory. Start quits if
 * any subfolder of the target already holds a synch.dat file. Otherwise it expands path patterns,
 * where a '*' stands for every subfolder and a trailing "?N" for a search up to N levels deep for
 * a folder named as the application. It then picks the candidate whose profile files were accessed
 * last and moves its profile folders and profiles.dat. Missing folders are only traced,
 * access-denied errors are traced and collected in Exceptions, and other exceptions leave Start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using JalraNia.HighLevelLogic;
using Utils;
using Language;


namespace ElriDor
{
    class ProfilesMigration
    {

        private readonly String _userDataDirectory;

        /// <summary>
        /// Levels come from a "traceMigration" switch in the application's configuration; without
        /// one the switch is Off and nothing is traced.
        /// </summary>
        readonly TraceSwitch _traceSwitch = new TraceSwitch("traceMigration", "Traces migration");
    
        /// <summary>
        /// A null or empty directory throws ArgumentException.
        /// </summary>
        public ProfilesMigration(String userDataDirectory, IApplicationSettings settings)
        {
            if (String.IsNullOrEmpty(userDataDirectory))
            {
                throw new ArgumentException("destDirectory");
            }
           
            _userDataDirectory = userDataDirectory;
   
            // Starts empty; HandleDiskOperationExceptions adds each access-denied exception it
            // catches.
            Exceptions = new List<Exception>();

           
        }

        public ICollection<Exception> Exceptions
        {
            get;
            private set;
        }

        /// <summary>
        /// The logical operation is stopped in finally, even when an exception leaves Start.
        /// </summary>
        public void Start()
        {
            try
            {
                Trace.CorrelationManager.StartLogicalOperation();
                Trace.WriteLineIf(_traceSwitch.TraceInfo, "Now: " + DateTime.Now);
                Trace.WriteLineIf(_traceSwitch.TraceInfo, "Migration start. Current directory: " + _userDataDirectory);
                Trace.Indent();

                // The directory must exist, because GetDirectories throws otherwise and nothing
                // here catches it.
                var currentDir = new DirectoryInfo(_userDataDirectory);
                DirectoryInfo[] currentAgentsDirs = GetDirectoriesWithProfiles(currentDir);

                // Any existing profile folder stops the migration, so current data is never
                // overwritten.
                if (currentAgentsDirs.Length > 0)
                {
                    Trace.Unindent();
                    Trace.WriteLineIf(_traceSwitch.TraceInfo, "Aborting migration. Current directory not empty.");
                    return;
                }

                // GetDirectoryName returns a rooted path, so Path.Combine ignores the parent part
                // and yields that path alone. FindNewestPath skips any candidate equal to it.
                string pathToOmmit = Path.Combine(currentDir.Parent.FullName, Path.GetDirectoryName(currentDir.FullName));
                DirectoryInfo newestPath = FindNewestPath(pathToOmmit);

                // Null comes back only when the search found no candidate location at all.
                if (newestPath == null)
                {
                    Trace.WriteLineIf(_traceSwitch.TraceInfo, "Aborting migration. newestPath == null");
                    return;
                }

                MoveIBardContents(newestPath.FullName, currentDir.FullName);

            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLineIf(_traceSwitch.TraceInfo, "Migration done");
                Trace.CorrelationManager.StopLogicalOperation();

            }
        }

        private void LogException(Exception ex)
        {
            // Traces at warning level only; the exception is not rethrown.
            Trace.WriteLineIf(_traceSwitch.TraceWarning, ex.GetType() + ex.Message);
        }



        /// <summary>
        /// A profile folder is a direct subfolder holding a file named exactly "synch.dat"; deeper
        /// levels are not searched.
        /// </summary>
        private DirectoryInfo[] GetDirectoriesWithProfiles(DirectoryInfo dir)
        {
            var dirs = new List<DirectoryInfo>();
            var subDirs = dir.GetDirectories();

            foreach (DirectoryInfo subDir in subDirs)
            {
                var files = subDir.GetFiles();
                var containsSynchDat = files.Any(fi => fi.Name == "synch.dat");

                if (containsSynchDat)
                {
                    dirs.Add(subDir);
                }
            }

            return dirs.ToArray();
        }


        private void MoveIBardContents(string sourceDirectory, string destDirectory)
        {
            Trace.WriteLineIf(_traceSwitch.TraceInfo, String.Format("Doing migration; source: {0}, dest: {1}", sourceDirectory, destDirectory));
            Trace.Indent();

            // Only profile folders move, each under its own name, e.g. "<source>\P1" becomes
            // "<dest>\P1"; other folders stay behind.
            DirectoryInfo[] agentDirs = GetDirectoriesWithProfiles(new DirectoryInfo(sourceDirectory));


            foreach (string currentAgentDirPath in agentDirs.Select(di => di.FullName))
            {
                String pathToMove = Path.Combine(destDirectory, Path.GetFileName(currentAgentDirPath));

                // Missing or access-denied folders are handled one folder at a time, so one
                // failure does not stop the others; other IOExceptions leave the method.
                HandleDiskOperationExceptions(() => MoveDirectory(currentAgentDirPath, pathToMove));

            }

            // profiles.dat moves after the folders and is skipped when the source has none.
            MoveFile(sourceDirectory, destDirectory, "profiles.dat");

            Trace.Unindent();
        }

        /// <summary>
        /// Copies with overwrite and then deletes, and only when the source file exists. An
        /// IOException is traced and swallowed, while access-denied errors are collected by the
        /// handler.
        /// </summary>
        void MoveFile(String sourceDirectory, String destDirectory, String fileName)
        {
            String sourcePath = Path.Combine(sourceDirectory, fileName);
            String destPath = Path.Combine(destDirectory, fileName);

            if (File.Exists(sourcePath))
            {
                try
                {
                    HandleDiskOperationExceptions(() =>
                                                      {
                                                          File.Copy(sourcePath, destPath, true);
                                                          File.Delete(sourcePath);
                                                      });
                }
                catch (System.IO.IOException e)
                {
                    LogException(e);
                }
            }

        }


        /// <summary>
        /// Copies the top-level files with overwrite, deleting each one after copying, and moves
        /// subfolders the same way. The source
        /// is removed last. Copy failures propagate to the caller; delete failures are only traced.
        /// </summary>
        void MoveDirectory(String source, String destanation)
        {
            Trace.WriteLineIf(_traceSwitch.TraceInfo, String.Format("Moving directory:{0} to {1} ", source, destanation));
            if (!Directory.Exists(destanation))
            {
                Trace.WriteLineIf(_traceSwitch.TraceVerbose, "Creating directory " + destanation);
                Directory.CreateDirectory(destanation);
            }

            foreach (String file in Directory.GetFiles(source))
            {
                var targetFilePath = Path.Combine(destanation,
                                                  Path.GetFileName(file));
                Trace.WriteLineIf(_traceSwitch.TraceInfo, String.Format("Copying file: {0} to {1} ", file, targetFilePath));
                File.Copy(file, targetFilePath,true);
              
                    try
                    {
                        Trace.WriteLineIf(_traceSwitch.TraceVerbose, "Removing file " + file);
                        File.Delete(file);
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        LogException(e);
                    }
                    catch (System.IO.IOException e)
                    {
                        LogException(e);
                    }
                
            }

            foreach (String subDir in Directory.GetDirectories(source))
            {
                // The recursion keeps each subfolder's name under the destination, so the tree
                // shape is preserved.
                MoveDirectory(subDir, Path.Combine(destanation, Path.GetFileName(subDir)));
            }

            try
            {
                Trace.WriteLineIf(_traceSwitch.TraceVerbose, "Removing directory " + source);
                // The delete is recursive, so files left behind by failed single deletes do not on
                // their own stop the folder's removal.
                Directory.Delete(source,true);
            }
            catch (UnauthorizedAccessException e)
            {
                LogException(e);

            }
            catch (System.IO.IOException e)
            {
                LogException(e);

            }
        }
        /// <summary>
        /// Starts from the first candidate and DateTime.MinValue, and replaces the candidate only
        /// on a strictly later time from a path not equal to pathToOmmit. If none qualifies, the
        /// first candidate is returned unchanged. Example: times A=10:00, B=11:00 (omitted) and
        /// C=09:00 give A.
        /// </summary>
        private DirectoryInfo FindNewestPath(string pathToOmmit)
        {
            var agentGenericPaths = new List<String>();
            BuildGenericPaths(agentGenericPaths);

            var searchPaths = GetSearchPaths(agentGenericPaths);
            List<String> possibleSearchPaths = SearchInPaths(searchPaths);

            if (possibleSearchPaths.Count > 0)
            {
                String newestPath = possibleSearchPaths[0];
                DateTime lastestWriteTimeDate = DateTime.MinValue;


                Trace.Indent();
                foreach (var path in possibleSearchPaths)
                {
                    // Exact, case-sensitive string comparison.
                    bool isToOmitEqual = path.Equals(pathToOmmit);
                    // A candidate whose folder is missing or denied is skipped, and the loop
                    // continues with the next one.
                    HandleDiskOperationExceptions(() =>
                                                      {
                                                          DateTime currentPathUseTime = GetWriteTimeOfIBardFolder(path);
                                                          Trace.WriteLineIf(_traceSwitch.TraceVerbose, String.Format("path {0} currentPathUseTime = {1}", path, currentPathUseTime));
                                                          if (lastestWriteTimeDate < currentPathUseTime && !isToOmitEqual)
                                                          {
                                                              newestPath = path;
                                                              lastestWriteTimeDate = currentPathUseTime;
                                                          }
                                                      });
                }
                Trace.Unindent();
                Trace.WriteLineIf(_traceSwitch.TraceVerbose, "newestPath = " + newestPath);
                return new DirectoryInfo(newestPath);
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Takes the latest last access time, not write time, over each profile's synch.dat.
        /// Returns MinValue when the path holds no profile folders.
        /// </summary>
        private DateTime GetWriteTimeOfIBardFolder(String path)
        {
            DirectoryInfo[] agentDirectories = GetDirectoriesWithProfiles(new DirectoryInfo(path));
            if (agentDirectories.Any())
            {
                var synchFilesPaths = agentDirectories.Select(di => Path.Combine(di.FullName, @"synch.dat"));
                synchFilesPaths = synchFilesPaths.Where(File.Exists);
                return synchFilesPaths.Max(filePath => File.GetLastAccessTime(filePath));
            }
            else
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Builds four patterns from the application name and the local application data folder.
        /// The folder's last two segments, e.g. "AppData" and "Local" from
        /// "C:\Users\&lt;user&gt;\AppData\Local", give "AppData\Local\&lt;app&gt;" for the patterns
        /// under both user roots.
        /// </summary>
        private static void BuildGenericPaths(List<String> agentGenericPaths)
        {
            string appName = ThemeAppSettings.Default.ApplicationName;

            string appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            var folders = appData.Split(Path.DirectorySeparatorChar);
            var lastTwoFolders = folders.Skip(folders.Length-2);
            var lastTwoFoldersPath = Path.Combine( lastTwoFolders.First(), lastTwoFolders.Last());
            string appFolderPath = Path.Combine(lastTwoFoldersPath, appName);

            // "?0" tells SearchInPaths to test the path itself only, without descending.
            String pathEnding = Path.DirectorySeparatorChar + "?0";

            agentGenericPaths.Add(@"C:\Documents and Settings\*\" + appFolderPath + pathEnding);
            agentGenericPaths.Add(Path.Combine(appData, appName) + pathEnding);
            agentGenericPaths.Add(@"C:\Windows\System32\config\systemprofile\AppData\Local" + pathEnding);
            agentGenericPaths.Add(@"C:\Users\*\" + appFolderPath + pathEnding);




        }

        /// <summary>
        /// Flattens the expansion of every pattern into one list, keeping the patterns' order.
        /// </summary>
        private IEnumerable<String> GetSearchPaths(IEnumerable<String> agentGenericPaths)
        {
            var searchPaths = new List<string>();
            foreach (var path in agentGenericPaths)
            {

                searchPaths.AddRange(GenerateAbsolutePaths(path));

            }
            return searchPaths;
        }

        /// <summary>
        /// Expands the first '*' with every subfolder of the part before it and recurses for any
        /// further asterisks. E.g. "C:\Users\*\X\?0" with subfolders A and B gives
        /// "C:\Users\A\X\?0" and "C:\Users\B\X\?0". A '*' at index 0 is not expanded, and a pattern
        /// without '*' is returned as is.
        /// </summary>
        private IEnumerable<String> GenerateAbsolutePaths(String path)
        {
            var retList = new List<String>();

            if (String.IsNullOrEmpty(path))
            {
                return retList;
            }

            int asteriskPosition = path.IndexOf('*');
            if (asteriskPosition > 0)
            {
                string leftPathOfThePath = path.Substring(0, asteriskPosition);
                string rightPathOfThePath = path.Substring(asteriskPosition + 1);

                var subDir = new DirectoryInfo(leftPathOfThePath);

                // A missing or denied base folder yields no paths for this pattern.
                HandleDiskOperationExceptions(() =>
                                                  {
                                                      var sudPaths = subDir.GetDirectories();

                                                      foreach (var di in sudPaths)
                                                      {
                                                          var pathToSearch = di.FullName + rightPathOfThePath;
                                                          retList.AddRange(GenerateAbsolutePaths(pathToSearch));
                                                      }
                                                  });

            }
            else
            {
                retList.Add(path);
            }

            return retList;
        }


        /// <summary>
        /// For "...\App\?0", the last segment "?0" gives depth 0, and removing that many digits
        /// plus two characters leaves "...\App". "?12" would give depth 12 and remove four. Paths
        /// without '?' count only when IsProperApplicationPath accepts them.
        /// </summary>
        private List<String> SearchInPaths(IEnumerable<String> paths)
        {
            List<String> retList = new List<String>();

            foreach (var tmpPath in paths)
            {
                if (tmpPath.Contains('?'))
                {
                    string depthString = tmpPath.Split(Path.DirectorySeparatorChar).Last().Substring(1);
                    int depth = Int32.Parse(depthString);
                    string shortenTmpPath = tmpPath.Substring(0, tmpPath.Length - depthString.Length - 2);

                    retList.AddRange(SearchInPath(shortenTmpPath, depth));

                }
                else if (IsProperApplicationPath(tmpPath))
                {
                    retList.Add(tmpPath);

                }
            }
            return retList;


        }

        /// <summary>
        /// Stops at the first folder named as the application without looking inside it. Otherwise
        /// it descends until maxDepth reaches zero, so depth 0 checks only the path itself.
        /// </summary>
        private IEnumerable<String> SearchInPath(String path, int maxDepth)
        {
            var foundPaths = new List<String>();

            if (IsProperApplicationPath(path))
            {
                foundPaths.Add(path);
                return foundPaths;
            }

            if (maxDepth == 0)
            {
                return foundPaths;
            }

            HandleDiskOperationExceptions(() =>
                                              {
                                                  DirectoryInfo primaryInfo = new DirectoryInfo(path);
                                                  DirectoryInfo[] subDirs = primaryInfo.GetDirectories();

                                                  foreach (var subDir in subDirs)
                                                  {
                                                      foundPaths.AddRange(SearchInPath(subDir.FullName, maxDepth - 1));
                                                  }
                                              });

            return foundPaths;
        }


        /// <summary>
        /// The last segment must match the application name exactly and case-sensitively, and the
        /// folder must exist.
        /// </summary>
        private static bool IsProperApplicationPath(String path)
        {
            return Path.GetFileName(path) == ThemeAppSettings.Default.ApplicationName
                   && Directory.Exists(path);

        }

        /// <summary>
        /// Missing folders are only traced. Access-denied errors are also stored in Exceptions for
        /// MainLogic to log, and any other exception propagates.
        /// </summary>
        private void HandleDiskOperationExceptions(Action action)
        {
            try
            {
                action();
            }

            catch (DirectoryNotFoundException e)
            {
                //expected
                LogException(e);
            }
            catch (UnauthorizedAccessException e)
            {
                LogException(e);
                Exceptions.Add(e);
            }

        }
    }
}
