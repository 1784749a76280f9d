/*
 * Appends timestamped lines to a per-day text file in a Logs folder beside the assembly.
 * LogException expands an exception and its chain of inner exceptions into separate lines. A lock
 * serializes appends from concurrent callers.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace LordeTro.Updater
{
    public class Logger
    {
        private const bool LoggerEnabled = true;
        static object locker = new object();

        private static string FileName
        {
            get
            {
                if (folder == null)
                {
                    folder = Path.Combine(Path.GetDirectoryName(typeof(Logger).Assembly.Location), "Logs");

                }
                // If the folder cannot be created, the property returns null and Log drops the
                // message instead of throwing.
                if (!Directory.Exists(folder))
                {
                    try
                    {
                        Directory.CreateDirectory(folder);
                    }
                    catch
                    {
                        return null;
                    }
                }

                // The file name uses the local date in yyyy.MM.dd.txt form, while Log stamps each
                // line with the UTC time of day.
                return folder + @"\" + DateTime.Now.ToString("yyyy.MM.dd") + ".txt";
            }
        }

        private static string folder;

        public static void Log(string message)
        {
           var fileName = FileName;
            if (fileName != null)
            {
                lock (locker)
                {
                    File.AppendAllText(fileName, DateTime.UtcNow.ToString("HH:mm:ss.fff") + ": " + message + "\n");
                }
            }
        }

        public static void LogException(Exception ex)
        {
            Log("Exception occurred: " + ex.GetType().ToString() + ", Message: " + ex.Message + " at " + ex.StackTrace);

            var inner = ex.InnerException;
            // Inner exceptions are numbered from 1, and the number grows with nesting depth.
            var n = 1;
            while (inner != null)
            {
                Log(string.Format("Inner Exception {0}: ", n) + inner.GetType().ToString() + ", Message: " + inner.Message + " at " + inner.StackTrace);
                inner = inner.InnerException;
                n++;
            }
        }
    }
}
