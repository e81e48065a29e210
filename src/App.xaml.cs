/*
 * Acts as a launcher: on startup it finds MAMP.exe next to its own assembly, or in a netcoreapp3.1
 * subfolder if it is not there, then starts it with a /launcherstart argument and shuts itself
 * down. If neither path exists it shows a message and exits with code -5. If the start fails, the
 * error is shown to the user and logged. Two helper methods build that log text from the
 * exception's messages and stack traces.
 */
using Logger;
using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace LauncherMAMP
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Shared by OnStartup and the start-failure handler; the first argument of each AddToLog
        /// call is "I" or "E".
        /// </summary>
        private LoggerToFile log = new LoggerToFile();
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // logging.

            log.AddToLog("I", "MAMP Launcher start.");

            // Location is the full path of the launcher's own assembly, so the search uses the
            // launcher's folder rather than the current working directory.
            string currentDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string pathLauncherExecutable = currentDirectory + @"\" + "MAMP.exe";
            if (!File.Exists(pathLauncherExecutable))
            {
                // A missing first path is logged but not fatal; the second location is tried
                // before giving up.
                log.AddToLog("E", "(Developer?) Does not exists path: " + pathLauncherExecutable);
                pathLauncherExecutable = currentDirectory + @"\" + @"netcoreapp3.1" + @"\" + "MAMP.exe";
                if (!File.Exists(pathLauncherExecutable))
                {
                    MessageBox.Show("Launcher path does not exist: " + pathLauncherExecutable);
                    // Exit code -5 marks the missing executable, and the return keeps the rest of
                    // OnStartup from running.
                    Current.Shutdown(-5);
                    return;
                }
            }    

            log.AddToLog("I", "Launcher path: " +  pathLauncherExecutable);

            // The bool result is ignored, so the launcher shuts down whether or not MAMP started;
            // on failure the message box has already blocked until dismissed.
            OpenDocumentOnSystem(pathLauncherExecutable);
            // closing launcher after starting MAMP
            Current.Shutdown();
        }

        /// <summary>
        /// Start MAMP.
        /// </summary>
        protected bool OpenDocumentOnSystem(string pathExecutable)
        {
            try
            {
                string argument = string.Empty;
                // Contains checks the whole command line as raw text, including the launcher's own
                // path, so any occurrence of "logenable" turns the flag on.
                if (Environment.CommandLine.Contains("logenable"))
                    argument = " /logenable";

                System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo();
                processStartInfo.FileName = pathExecutable;
                // Example: with logenable present, Arguments becomes " /launcherstart /logenable";
                // without it, just " /launcherstart".
                processStartInfo.Arguments = " /launcherstart" + argument;

                
                // The started process is neither waited on nor kept, so the launcher can exit
                // right after.
                System.Diagnostics.Process.Start(processStartInfo);
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("We could not start MAMP. Please check your logs and try again.", "Launcher", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                log.AddToLog("E", "Launcher exception:" + GetAllMessagesFromExceptionAndInnerException(e));
            }
            return false;
        }

        /// <summary>
        /// Get exception metadata.
        /// </summary>
        /// <param name="e">Exception</param>
        /// <returns>Generic list of messages.</returns>
        private System.Collections.Generic.ICollection<string> GetAllMessagesFromExceptionAndInnerExceptionRaw(Exception e)
        {
            System.Collections.Generic.ICollection<string> exceptionMessages = new System.Collections.Generic.List<string>();
            // A null exception yields an empty list, which the caller turns into an empty string.
            if (e != null)
            {
                exceptionMessages.Add("Main Exception:");
                if (e.Message != null)
                {
                    exceptionMessages.Add(e.Message);
                }
                if (e.StackTrace != null)
                {
                    exceptionMessages.Add(e.StackTrace);
                }
                // Only the first inner exception is included; deeper nested exceptions are not
                // walked.
                if (e.InnerException != null)
                {
                    exceptionMessages.Add("InnerException Exception:");
                    if (e.InnerException.Message != null)
                    {
                        exceptionMessages.Add(e.InnerException.Message);
                    }
                    if (e.InnerException.StackTrace != null)
                    {
                        exceptionMessages.Add(e.InnerException.StackTrace);
                    }
                }
            }
            return exceptionMessages;
        }

        /// <summary>
        /// Get exception metadata in one string.
        /// </summary>
        /// <param name="e">Exception.</param>
        /// <returns>One string = all information.</returns>
        private string GetAllMessagesFromExceptionAndInnerException(Exception e)
        {
            System.Text.StringBuilder exceptionMessages = new System.Text.StringBuilder();
            // The catch keeps log-text building from throwing inside the error handler; any lines
            // added before the failure stay, followed by the error line.
            try
            {
                System.Collections.Generic.ICollection<string> myMessages = this.GetAllMessagesFromExceptionAndInnerExceptionRaw(e);
                if (myMessages != null)
                {
                    foreach (string mystr in myMessages)
                    {
                        exceptionMessages.AppendLine(mystr);
                    }
                }
            }
            catch (Exception)
            {
                exceptionMessages.AppendLine("Error - Could not retreive exception metadata.");
            }
            return exceptionMessages.ToString();
        }


    }
}
