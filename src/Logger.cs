/*
 * Writes timestamped lines to a daily log file through a single Logger instance, which is created
 * on first use under a lock. Each Log call builds the file name from the current date, so entries
 * start going into a new file after midnight.
 */
using System;
using System.IO;

namespace CallCenterSchedular
{
    public enum LogType
    {
        Info,
        Message,
        Exception
    }

    public sealed class Logger
    {
        private static Logger logInstance = null;
        private static readonly object padlock = new object();
        public bool IsTrackActive = false;
        Logger()
        {
        }
        public static Logger GetInstance
        {
            get
            {
                // The lock covers only creating the instance. Calls to Log are not serialized, so
                // two threads can write to the same file at once.
                lock (padlock)
                {
                    if (logInstance == null)
                    {
                        logInstance = new Logger();
                    }
                    return logInstance;
                }

            }
        }

        public void Log(LogType logType, string strContent)
        {
            // The folder path is fixed. Neither CreateText nor AppendText creates directories, so
            // a missing CallCenterLog folder makes Log throw.
            string Filename = Path.Combine("C:\\inetpub\\wwwroot\\HighriseWeb\\CallCenterSchedular", "CallCenterLog", string.Format("{0:yyyy-MM-dd}", DateTime.Now) + "CallCenterLog.log");
            // HH is the 24-hour clock, so 2 am and 2 pm print apart.
            string content = string.Format("{0:yyyy-MM-dd HH:mm:ss} __ {1}", DateTime.Now, logType.ToString() + " : " + strContent);
            if (!File.Exists(Filename))
            {
                using (StreamWriter sw = File.CreateText(Filename))
                {
                    sw.WriteLine(content);
                }
            }
            else
            {
                using (StreamWriter sw = File.AppendText(Filename))
                {
                    sw.WriteLine(content);
                }
            }
        }
    }
}
