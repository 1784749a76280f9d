/*
 * Appends timestamped lines to one text file per local calendar day under the local application
 * data folder. FileName builds that path and creates the folder on demand, and all logging methods
 * write through it.
 */
using System;
using System.IO;

namespace SoldeTo.Common
{
    public class Logger
    {
        private static string folder;
        private static string FileName
        {
            get
            {
                if (folder == null)
                    folder = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Velviren\Logs";

                if (!Directory.Exists(folder))
                {
                    try
                    {
                        Directory.CreateDirectory(folder);
                    }
                    catch
                    {
                        // A null path makes Log and LogInitialVersionInfo skip writing rather than
                        // throw.
                        return null;
                    }
                }

                return folder + @"\" + DateTime.Now.ToString("yyyy.MM.dd") + ".txt";
            }
        }

        private static object locker = new object();
        private const bool LoggerEnabled = true;

        public static void Log(string message)
        {
            var folder = FileName;

            if (folder != null)
            {
                lock (locker)
                {
                    // Entries carry the UTC time of day while the file name uses the local date,
                    // so the two can fall on different days.
                    File.AppendAllText(folder, DateTime.UtcNow.ToString("HH:mm:ss.fff") + ": " + message + "\n");
                }
            }
        }

        public static void LogInitialVersionInfo(string message)
        {
            // Writes only when today's file does not yet exist, so the message becomes the first
            // line of a new day's file.
            if (!string.IsNullOrEmpty(FileName) && !File.Exists(FileName))
            {
                File.AppendAllText(FileName, message + "\n");
            }
        }

        public static void LogException(Exception ex)
        {
            Log($"Exception occurred: {ex.GetType().ToString()}, Message: {ex.Message} at {ex.StackTrace}");

            var innerEx = ex.InnerException;
            int counter = 1;
            // Walks the InnerException chain, numbering each level from 1; an exception wrapping
            // two nested ones yields three lines.
            while (innerEx != null)
            {
                Log($"Inner Exception {counter}: " + innerEx.GetType().ToString() + ", Message: " + innerEx.Message + " at " + innerEx.StackTrace);
            
                innerEx = innerEx.InnerException;
                counter++;
            }
        }
    }
}
