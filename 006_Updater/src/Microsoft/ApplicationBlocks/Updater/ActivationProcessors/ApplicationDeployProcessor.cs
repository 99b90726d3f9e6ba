/*
 * Copies a task's downloaded non-transient files into a deployment folder and points the
 * manifest's application location at that folder. Init chooses the folder and remembers the prior
 * location, Execute copies the files, and OnError deletes them and restores the location. Every
 * file path is checked by CombineWithin against its base folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.ApplicationBlocks.Updater.ActivationProcessors
{
    public class ApplicationDeployProcessor : IActivationProcessor
    {
        private UpdaterTask task;
        private string targetLocation = string.Empty;
        private string originalLocation = string.Empty;

        public void Init(VersionService.ActivationProcessor config, UpdaterTask task)
        {
            this.task = task;
            targetLocation = task.Manifest.Application.Location;
            // Saved before Execute overwrites Application.Location, so that OnError can put it
            // back.
            originalLocation = this.task.Manifest.Application.Location;

            // A non-empty configured value wins; otherwise the folder is a Settings prefix joined
            // directly to the manifest version, with no separator added.
            VersionService.KeyValuePair property = config.Properties.FirstOrDefault(p => p.Key == Settings.GetString(587982247));
            if (property != null && !string.IsNullOrEmpty(property.Value))
            {
                targetLocation = property.Value;
                return;
            }
            targetLocation = Settings.GetString(587982254) + task.Manifest.Version;
        }

        public void Execute()
        {
            if (!Directory.Exists(targetLocation))
            {
                Directory.CreateDirectory(targetLocation);
            }
            foreach (FileManifest file in task.Manifest.Files)
            {
                if (!file.Transient)
                {
                    string source = CombineWithin(task.DownloadFilesBase, file.Source);
                    string destination = CombineWithin(targetLocation, file.Source);
                    // A null from either side means the manifest path escapes its base, so
                    // activation stops; files copied before this one stay in place.
                    if (source == null || destination == null)
                    {
                        throw new InvalidOperationException("The file path '" + file.Source + "' lies outside its base folder.");
                    }
                    string destinationDirectory = Path.GetDirectoryName(destination);
                    if (!Directory.Exists(destinationDirectory))
                    {
                        Directory.CreateDirectory(destinationDirectory);
                    }
                    File.Copy(source, destination, true);
                }
            }
            task.Manifest.Application.Location = targetLocation;
        }

        public void OnError()
        {
            if (!Directory.Exists(targetLocation))
            {
                return;
            }
            // Only the files are deleted, and folders created by Execute are left behind.
            foreach (FileManifest file in task.Manifest.Files)
            {
                if (!file.Transient)
                {
                    string destination = CombineWithin(targetLocation, file.Source);
                    if (destination != null && File.Exists(destination))
                    {
                        File.Delete(destination);
                    }
                }
            }
            task.Manifest.Application.Location = originalLocation;
        }

        public void PrepareExecution()
        {
        }

        /// <summary>
        /// Returns the full path of relativePath under baseDirectory, or null when it lands
        /// outside. For example, base C:\app with ..\x.dll resolves to C:\x.dll, which lacks the
        /// prefix C:\app\, so the result is null. An empty base means the current directory.
        /// </summary>
        private static string CombineWithin(string baseDirectory, string relativePath)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
            string combined = Path.GetFullPath(Path.Combine(root, relativePath));
            // The trailing separator stops a sibling such as C:\app2 from matching C:\app.
            string prefix = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            return combined.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? combined : null;
        }
    }
}
