using System;
using System.IO;

namespace Autodesk.Gis.Map.BulkCopyManager
{
    /// <summary>
    /// The log file that the bulk copy writes to; the dialog shows it after a copy and deletes it.
    /// </summary>
    public class LogFileHelper
    {
        private static LogFileHelper instance = new LogFileHelper();
        private string logFilename;

        private LogFileHelper()
        {
            logFilename = Path.Combine(Path.GetTempPath(), "BulkCopy.log");
        }

        public static LogFileHelper Instance
        {
            get { return instance; }
        }

        public string LogFilename
        {
            get { return logFilename; }
        }

        /// <summary>
        /// True when the log file is missing or holds nothing.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                FileInfo info = new FileInfo(logFilename);
                return !info.Exists || info.Length == 0;
            }
        }

        public string Content
        {
            get
            {
                if (!File.Exists(logFilename))
                {
                    return "";
                }
                return File.ReadAllText(logFilename);
            }
        }
    }
}
