// Stand-in for the Windows Task Scheduler host. The host can't be had here: each registered task
// is a file "<name>.task.xml" in the folder that the setting TaskSchedulerStandIn.Folder names
// (app setting, or the environment variable TASKSCHEDULER_STANDIN_FOLDER; default
// <temp>/TaskSchedulerStandIn), and once started the service checks the tasks every few seconds
// and runs a task's command (program and arguments) when one of its triggers is due.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;

namespace WindowsTaskScheduler
{
    public class TaskDefinition
    {
        public TaskDefinition()
        {
            Triggers = new List<Trigger>();
            Enabled = true;
        }

        public string Description { get; set; }

        /// <summary>The program the task runs, and its arguments.</summary>
        public string Path { get; set; }

        public string Arguments { get; set; }

        public bool Enabled { get; set; }

        public List<Trigger> Triggers { get; set; }
    }

    public class RegisteredTask
    {
        public string Name { get; set; }

        public TaskDefinition Definition { get; set; }

        /// <summary>When the task last ran (or was registered, before its first run).</summary>
        public DateTime LastRunTime { get; set; }

        public DateTime? NextRunTime
        {
            get
            {
                if (Definition == null || !Definition.Enabled)
                {
                    return null;
                }
                return Definition.Triggers.Select(t => t.GetNextRunTime(LastRunTime)).Where(t => t.HasValue).Min();
            }
        }
    }

    public class TaskService : IDisposable
    {
        public const string FolderSetting = "TaskSchedulerStandIn.Folder";
        public const string FolderVariable = "TASKSCHEDULER_STANDIN_FOLDER";
        private const string Extension = ".task.xml";

        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(RegisteredTask));
        private readonly object _sync = new object();
        private readonly string _folder;
        private Timer _timer;

        public TaskService()
            : this(DefaultFolder())
        {
        }

        public TaskService(string folder)
        {
            _folder = folder;
            Directory.CreateDirectory(_folder);
        }

        public string Folder
        {
            get { return _folder; }
        }

        /// <summary>Raised after a due task's command was started (or failed to start).</summary>
        public event EventHandler<TaskRunEventArgs> TaskRun;

        public static string DefaultFolder()
        {
            string folder = Environment.GetEnvironmentVariable(FolderVariable);
            if (string.IsNullOrEmpty(folder))
            {
                folder = ConfigurationManager.AppSettings[FolderSetting];
            }
            return string.IsNullOrEmpty(folder) ? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TaskSchedulerStandIn") : folder;
        }

        public IList<RegisteredTask> AllTasks
        {
            get
            {
                lock (_sync)
                {
                    return Directory.GetFiles(_folder, "*" + Extension).Select(Read).Where(t => t != null).ToList();
                }
            }
        }

        public RegisteredTask GetTask(string name)
        {
            lock (_sync)
            {
                string file = FileOf(name);
                return File.Exists(file) ? Read(file) : null;
            }
        }

        /// <summary>Creates or replaces the task of that name.</summary>
        public RegisteredTask RegisterTask(string name, TaskDefinition definition)
        {
            var task = new RegisteredTask { Name = name, Definition = definition, LastRunTime = DateTime.Now };
            lock (_sync)
            {
                Write(task);
            }
            return task;
        }

        public void DeleteTask(string name)
        {
            lock (_sync)
            {
                File.Delete(FileOf(name));
            }
        }

        /// <summary>Starts checking the tasks every period.</summary>
        public void Start(TimeSpan period)
        {
            lock (_sync)
            {
                if (_timer == null)
                {
                    _timer = new Timer(a => RunDueTasks(DateTime.Now), null, TimeSpan.Zero, period);
                }
            }
        }

        /// <summary>Runs the command of each task that is due at the given time.</summary>
        public void RunDueTasks(DateTime now)
        {
            List<RegisteredTask> due = new List<RegisteredTask>();
            lock (_sync)
            {
                foreach (RegisteredTask task in AllTasks)
                {
                    DateTime? next = task.NextRunTime;
                    if (next.HasValue && next.Value <= now)
                    {
                        task.LastRunTime = now;
                        Write(task);
                        due.Add(task);
                    }
                }
            }
            foreach (RegisteredTask task in due)
            {
                Exception error = null;
                try
                {
                    using (Process.Start(new ProcessStartInfo(task.Definition.Path, task.Definition.Arguments ?? "") { UseShellExecute = false }))
                    {
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
                EventHandler<TaskRunEventArgs> handler = TaskRun;
                if (handler != null)
                {
                    handler(this, new TaskRunEventArgs(task, error));
                }
            }
        }

        public void Dispose()
        {
            lock (_sync)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        private string FileOf(string name)
        {
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return System.IO.Path.Combine(_folder, name + Extension);
        }

        private void Write(RegisteredTask task)
        {
            string file = FileOf(task.Name);
            string temp = file + ".tmp";
            using (var stream = File.Create(temp))
            {
                Serializer.Serialize(stream, task);
            }
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            File.Move(temp, file);
        }

        private static RegisteredTask Read(string file)
        {
            try
            {
                using (var stream = File.OpenRead(file))
                {
                    return (RegisteredTask)Serializer.Deserialize(stream);
                }
            }
            catch (IOException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }

    public class TaskRunEventArgs : EventArgs
    {
        public TaskRunEventArgs(RegisteredTask task, Exception error)
        {
            Task = task;
            Error = error;
        }

        public RegisteredTask Task { get; private set; }

        public Exception Error { get; private set; }
    }
}
