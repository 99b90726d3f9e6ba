using System;
using System.Collections.Generic;

namespace JalraNia.FunctionalSubsystems.Reporting
{
    /// <summary>
    /// Log files to send with a report: the path of each file and the name it is sent under, in
    /// the same order.
    /// </summary>
    [Serializable]
    public class LogCollection
    {
        private readonly List<string> _pathsLogFile = new List<string>();
        private readonly List<string> _names = new List<string>();

        public List<string> PathsLogFile
        {
            get { return _pathsLogFile; }
        }

        public List<string> Names
        {
            get { return _names; }
        }

        public void Add(string pathLogFile, string name)
        {
            _pathsLogFile.Add(pathLogFile);
            _names.Add(name);
        }
    }
}
