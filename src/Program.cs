/*
 * Runs a batch file from the current working directory with no visible window and waits for it to
 * finish. If the process cannot start, the error is appended to a log in the temp folder; if the
 * batch file is absent, a message box is shown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace DOSBOXBATLauncher
{
    internal class Program
    {
        public static string nl = Environment.NewLine;
        public static string tempPath = Path.GetTempPath();
        public static string videoPath = Environment.CurrentDirectory;
        public static string video = "ALINGERM.AVI";
        /// <summary>
        /// The log name is the video name plus a suffix, giving ALINGERM.AVI_ERR.LOG in the temp
        /// folder.
        /// </summary>
        public static string ErrLog = tempPath + "\\" + video + "_ERR.LOG";
        public static string videoBAT = "undubbed.bat";
        public static string batPath = Environment.CurrentDirectory + "\\" + videoBAT;

        private static void Main(string[] args)
        {
            if (File.Exists(batPath))
            {
                Process process = new Process();

                try
                {
                    process.StartInfo.FileName = batPath;
                    process.StartInfo.UseShellExecute = false;
                    // CreateNoWindow only takes effect because UseShellExecute is false.
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();
                    // Blocks until the batch file ends, so the launcher stays alive while it runs.
                    process.WaitForExit();
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    // Opens in append mode, so each failure adds a timestamped line.
                    using (StreamWriter sw = new StreamWriter(ErrLog, true))
                    {
                        sw.WriteLine("Error: " + DateTime.Now.ToString("MM/dd/yyyy, h:mm:ss tt") + " " + ex.Message);
                    }
                }
            }
            else
            {
                MessageBox.Show(videoBAT + " not found. Please reinstall.");
            }
        }
    }
}
