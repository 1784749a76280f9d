/*
 * Writes trace log entries to text files in one shared directory, starting a new file each day and
 * moving to a numbered sibling once a file reaches the maximum record count. All state (directory,
 * prefix, current name, date, number and record count) is static and guarded by one lock, so every
 * instance writes to the same file. A constructor given a different directory clears the name so
 * the next FileName read picks a new one. FileName and RolloverLog both build names through
 * GenerateLogFileName, which skips numbers whose file already exists. GetOldLogFiles lists files
 * of the current prefix whose embedded date is before a cutoff.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.Common
{
    // This class will write api trace messages to a text file.
    // One file per day.  
    public class TextFileTraceLogWriter : FileLogWriter
    {
        private static bool m_logRecordCount = false;
        private static string m_standardPrefix = "IA_Log";
        private static readonly string m_standardSuffix = ".txt";
        /// <summary>
        /// Counts entries written to the current file; only RolloverLog resets it.
        /// </summary>
        private static int m_fileRecordCount = 0;
        /// <summary>
        /// Starts at 1 each day and is raised both by rollover and by skipping names whose file
        /// already exists.
        /// </summary>
        private static int m_fileNumber = 1;
        private static object m_lock = new object();
        /// <summary>
        /// Never empty: it starts as "." and the constructors replace it only with a non-empty
        /// path, which GetOldLogFiles relies on when reading its last character.
        /// </summary>
        private static string m_baseLogPath = ".";
        private static string m_fileName = null;
        private static DateTime m_fileDate;

        protected override string FileName
        {
            get
            {
                string result = null;
                lock (m_lock)
                {
                    // The name is rebuilt on first use, after a constructor cleared it, or when
                    // the day changed; only the calendar date is compared, so any time on the same
                    // day keeps the current file.
                    DateTime tod_date = DateTime.Today;

                    // If this is our first time here, then get our dates and file name set up
                    if ((m_fileName == null) || !DatesAreEqual(tod_date, m_fileDate))
                    {

                        // A new day restarts numbering at 1, and GenerateLogFileName then advances
                        // past any file that already exists.
                        m_fileNumber = 1;
                        m_fileDate = tod_date;
                        m_fileName = GenerateLogFileName(m_fileDate);
                    }
                    result = m_fileName;
                }
                return result;
            }
        }

        protected override void RolloverLog()
        {
            lock (m_lock)
            {
                // Moves to the next number for the same date, and the record count restarts so the
                // new file gets its full quota.
                m_fileNumber++;
                m_fileRecordCount = 0;
                m_fileName = GenerateLogFileName(m_fileDate);
            }

        }

        private bool DatesAreEqual(DateTime dateTime1, DateTime dateTime2)
        {
            return ((dateTime1.Year == dateTime2.Year) && (dateTime1.Month == dateTime2.Month) && (dateTime1.Day == dateTime2.Day));
        }

        public override void WriteLogEntry(ILogEntry logEntry)
        {
            lock (m_lock)
            {
                // Checked before writing, so with a maximum of 1000 the 1001st entry is the first
                // one in the next file; holding the lock across the write keeps the count and the
                // file name consistent between threads.
                if (m_fileRecordCount >= TextFileTraceLogWriter.MaximumRecordsInLogFile)
                {
                    RolloverLog();
                }

                if (m_logRecordCount)
                {
                    logEntry.LogMessage += string.Format(" (Record Count: {0})", m_fileRecordCount.ToString());
                }
                base.WriteLogEntry(logEntry);
                m_fileRecordCount++;
            }
        }

        // Constructors
        public TextFileTraceLogWriter(string basePath)
        {
            if (!string.IsNullOrEmpty(basePath))
            {
                lock (m_lock)
                {
                    // Slashes are converted only where the platform separator differs, so
                    // "logs/api" becomes "logs\api" on Windows.
                    if (basePath.Contains('/') && (Path.DirectorySeparatorChar != '/'))
                    {
                        // Convert any Unix-style directory separators to the correct character
                        basePath = basePath.Replace('/', Path.DirectorySeparatorChar);
                    }
                    // Clearing the name makes the next FileName read create a file in the new
                    // directory, while the date and number stay as they are until then.
                    if (m_baseLogPath != basePath)
                    {
                        // Reinitialize if settings have changed
                        m_fileName = null;
                    }
                    m_baseLogPath = basePath;
                }
            }
        }
        public TextFileTraceLogWriter(string basePath, string filePrefix)
        {
            if (!string.IsNullOrEmpty(basePath))
            {
                lock (m_lock)
                {
                    if (basePath.Contains('/') && (Path.DirectorySeparatorChar != '/'))
                    {
                        // Convert any Unix-style directory separators to the correct character
                        basePath = basePath.Replace('/', Path.DirectorySeparatorChar);
                    }
                    if (m_baseLogPath != basePath)
                    {
                        // Reinitialize if settings have changed
                        m_fileName = null;
                    }
                    m_baseLogPath = basePath;
                    // The prefix is taken only when basePath is non-empty, and a prefix change on
                    // its own does not clear the current file name.
                    m_standardPrefix = filePrefix;
                }
            }
        }

        protected string GenerateLogFileName(DateTime datetime)
        {
            string result = null;
            bool bLooksGood = false;
            // C# locks are reentrant, so calling this from FileName and RolloverLog, which already
            // hold m_lock, does not block.
            lock (m_lock)
            {
                while (!bLooksGood)
                {
                    // Make sure directory exists
                    if (!String.IsNullOrEmpty(m_baseLogPath))
                    {
                        if (!Directory.Exists(m_baseLogPath))
                        {
                            try
                            {
                                Directory.CreateDirectory(m_baseLogPath);
                            }
                            catch (Exception ex)
                            {
                                // A failure is only reported to the event log, and the loop still
                                // goes on to build a name.
                                WriteExceptionToEventLog("Unable to write API log to file", ex);
                            }
                        }
                    }

                    result = GenerateLogFileName(m_baseLogPath, datetime, m_fileNumber, m_standardPrefix, m_standardSuffix);

                    // Existing files are never reused: if numbers 1 and 2 already exist for the
                    // date, m_fileNumber ends at 3 and that name is returned.
                    if (File.Exists(result))
                    {
                        m_fileNumber++;
                    }
                    else
                    {
                        bLooksGood = true;
                    }
                }
            }
            return result;
        }

        protected override string FormatLogRecord(ILogEntry logEntry)
        {
            return CreateFormattedStringForTextLog(logEntry);
        }

        public IList<string> GetOldLogFiles(GlobalDateTime oldDateTimeCutoff)
        {
            string[] oldFilesInDir = null;

            // The mask matches any file with the current prefix and a hyphen; the date check below
            // narrows the result.
            string lastFileMask = m_standardPrefix + "-*" + ".txt";
            if (Directory.Exists(m_baseLogPath))
            {
                oldFilesInDir = Directory.GetFiles(m_baseLogPath, lastFileMask);
            }

            List<string> filesToReturn = new List<string>();

            StringBuilder startElementBuilder = new StringBuilder();
            startElementBuilder.Append(m_baseLogPath);
            // A separator is appended only when the path lacks one, so the start element matches
            // the full paths GetFiles returns; for example, "." gives ".\IA_Log-" on Windows.
            if (m_baseLogPath[m_baseLogPath.Length - 1] != Path.DirectorySeparatorChar)
            {
                startElementBuilder.Append(Path.DirectorySeparatorChar);
            }
            startElementBuilder.Append(m_standardPrefix);
            startElementBuilder.Append("-");
            string startElement = startElementBuilder.ToString();

            int startElementLength = startElement.Length;
            int dateLength = "yyyy-MM-dd".Length;
            string[] dateParseFormats = { "yyyy-MM-dd" };
            if (oldFilesInDir != null)
            {
                foreach (string oldFile in oldFilesInDir)
                {
                    int filenameStartIndex = oldFile.IndexOf(startElement);
                    if (filenameStartIndex != -1)
                    {
                        // The ten characters after the prefix and hyphen must parse exactly as
                        // yyyy-MM-dd in the invariant culture, and files whose text there does not
                        // parse are left out.
                        string dateStr = oldFile.Substring(filenameStartIndex + startElementLength, dateLength);
                        DateTime date;
                        if (DateTime.TryParseExact(dateStr, dateParseFormats, System.Globalization.CultureInfo.InvariantCulture,
                            System.Globalization.DateTimeStyles.None, out date))
                        {
                            GlobalDateTime gDate = GlobalDateTime.CreateUnspecifiedDateTime(date);

                            // The comparison is strict, so a file is listed only when its date
                            // sorts before the cutoff's DateTime; nothing is deleted here.
                            if (gDate.DateTime < oldDateTimeCutoff.DateTime)
                            {
                                // Add the file to the list of files to delete
                                filesToReturn.Add(oldFile);
                            }
                        }
                    }
                }
            }

            // The list is empty when the directory does not exist or no file qualifies.
            return filesToReturn;
        }
    }
}
