/*
 * Locates an installer in a "for Windows" subfolder beside this executable and starts it, exiting
 * with a distinct code when none is found or it fails to start.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace InstallStarter
{
    class Program
    {
        static void Main(string[] args)
        {
            // Searches from this assembly's folder, not the current directory.
            string installertoRun = getInstallerToRun(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

            if(!String.IsNullOrEmpty(installertoRun))
            {
                startInstaller(installertoRun);
            }
            else
            {
                // Exit code 3: the matching folders hold neither executable.
                Environment.Exit(3);
            }
        }

        private static void startInstaller(string installertoRun)
        {
            Process p = new Process();
            // Runs the installer with its own folder as the working directory.
            p.StartInfo.WorkingDirectory = Path.GetDirectoryName(installertoRun);
            p.StartInfo.FileName = installertoRun;
            
            try
            {
                p.Start();
            }
            catch (Exception)
            {
                // Any start failure gives exit code 10; otherwise the launcher returns without
                // waiting for the installer.
                Environment.Exit(10);
            }
        }

        private static string getInstallerToRun(string workingDir)
        {
            string Output = "";
            string[] Subfolders;
            Subfolders = Directory.GetDirectories(workingDir, "*for Windows", SearchOption.TopDirectoryOnly);
            if(Subfolders.Length == 0)
            {
                // Exit code 2: no matching subfolder.
                Environment.Exit(2);
            }
            foreach (string subfolder in Subfolders)
            {
                string updaterFile = Path.Combine(subfolder, "Cytador Installation Updater.exe");
                string setupfile = Path.Combine(subfolder, "Setup.exe");
                // An updater is returned at once; a Setup.exe is only kept, and a later folder's
                // Setup.exe replaces an earlier one.
                if (File.Exists(updaterFile))
                {
                    return updaterFile;
                }
                else if (File.Exists(setupfile))
                {
                    Output = setupfile;
                }
            }
            return Output;
        }
    }
}
