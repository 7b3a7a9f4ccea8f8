/*
 * Appends time-stamped lines to DraftSightExam.log in a DraftsightExam folder under the temp path.
 * The first Log call finds no file, so CreateLogFile creates the folder and file and writes a date
 * header; later calls append. I/O errors inside Log and LogDate are caught and printed to the
 * console.
 */
using System;
using System.IO;
namespace DSExamCoreUI
{
    public static class Logger
    {
        /// <summary>
        /// Null until CreateLogFile runs; File.Exists returns false for null, so the first call
        /// creates the file.
        /// </summary>
        private static string logFilePath;

        /// <summary>
        /// Writes a log message
        /// </summary>
        /// <param name="message">Log Message</param>
        internal static void Log(string message)
        {
            try
            {
                // The file is also recreated if it is deleted between calls.
                if (!File.Exists(logFilePath))
                {
                    CreateLogFile(Path.Combine(Path.GetTempPath(), "DraftsightExam"));
                }
                // Each line carries only the UTC time of day; the date comes from the header that
                // LogDate writes.
                string formattedMessage = DateTime.UtcNow.ToString("HH:mm:ss") + ":- " + message + Environment.NewLine;
                File.AppendAllText(logFilePath, formattedMessage);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Logging error: " + ex.Message);
            }
        }
        private static void LogDate()
        {
            try
            {
                if (!File.Exists(logFilePath))
                {
                    CreateLogFile(Path.Combine(Path.GetTempPath(), "DraftsightExam"));
                }
                string formattedTime = DateTime.UtcNow.ToString("dd-MM-yyyy");
                string formattedMessage = "Date :- " + formattedTime + Environment.NewLine;
                File.AppendAllText(logFilePath, formattedMessage);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Logging error: " + ex.Message);
            }
        }

        /// <summary>
        /// Writes a log message to log file
        /// </summary>
        /// <param name="message">Log Message</param>
        /// <param name="isEncrypted"> true for encrypted message , false for plain message</param>
        internal static void Log(string message, bool isEncrypted)
        {
            if (isEncrypted)
                message = message + " " + "{" + EncryptDecryptCls.Encrypt(message) + "}";
            Log(message);
        }

        internal static void CreateLogFile(string tempPath)
        {
            string logfName = "DraftSightExam.log";
            logFilePath = Path.Combine(tempPath, logfName);
            Directory.CreateDirectory(tempPath);
            if (!File.Exists(logFilePath))
                File.Create(logFilePath).Close();
            // Every call writes a date header, even when the file already existed.
            if (File.Exists(logFilePath))
                LogDate();
        }
    }
}
