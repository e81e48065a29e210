using System;
using System.IO;

namespace Logger
{
    /// <summary>
    /// Writes the program's log to log.txt in its own folder.
    /// </summary>
    public class LoggerToFile
    {
        /// <summary>
        /// Append one line to the log.
        /// </summary>
        /// <param name="type">Type of the line, "I" or "E".</param>
        /// <param name="message">Message.</param>
        public void AddToLog(string type, string message)
        {
            // Called from catch blocks too, so a failed write must not throw; the line is dropped.
            try
            {
                string pathLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");
                File.AppendAllText(pathLog, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + type + " " + message + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }
    }
}
