using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace CSProProductionRunner
{
    /// <summary>
    /// The paths of the CSPro applications, which SetCSProApplicationFiles fills, and what
    /// RunForm runs.
    /// </summary>
    public class RunData
    {
        public string csbatch, csconcat, csdiff, csindex, csrefmt, cssort, cstab, csexport,
            csdeploy, csentry, excel2cspro, csfreq, cspack, paradataconcatenate, dataviewer;

        public bool shutdown;
        public int concurrentProcesses;
        public TreeNodeCollection tncs;

        /// <summary>
        /// Starts a PFF with the application that its AppType names, or a batch file through the
        /// command interpreter, and returns the process, or null when nothing could be started.
        /// A single file runs in "silent mode": the call returns at once. RunForm waits for the
        /// end of each file it runs.
        /// </summary>
        public Process LaunchPff(string filename, bool waitForExit)
        {
            if (!File.Exists(filename))
                return null;

            string application, arguments = "\"" + filename + "\"";
            if (filename.EndsWith(".bat", StringComparison.CurrentCultureIgnoreCase))
            {
                application = "cmd.exe";
                arguments = "/c " + arguments;
            }
            else if (filename.EndsWith(".pff", StringComparison.CurrentCultureIgnoreCase))
                application = GetApplication(filename);
            else
                application = null;

            if (application == null)
                return null;

            Process process;
            try
            {
                process = Process.Start(application, arguments);
            }
            catch (Win32Exception)
            {
                return null;
            }

            if (process != null && waitForExit)
                process.WaitForExit();
            return process;
        }

        /// <summary>
        /// The application named by "AppType=" in the PFF's [Run Information] section.
        /// </summary>
        private string GetApplication(string pff)
        {
            bool runInformation = false;
            foreach (string line in File.ReadAllLines(pff))
            {
                string entry = line.Trim();
                if (entry.StartsWith("["))
                    runInformation = entry.Equals("[Run Information]", StringComparison.OrdinalIgnoreCase);
                else if (runInformation && entry.StartsWith("AppType=", StringComparison.OrdinalIgnoreCase))
                {
                    switch (entry.Substring("AppType=".Length).Trim().ToLowerInvariant())
                    {
                        case "entry": return csentry;
                        case "batch": return csbatch;
                        case "tabulation": return cstab;
                        case "frequencies": return csfreq;
                        case "sort": return cssort;
                        case "export": return csexport;
                        case "reformat": return csrefmt;
                        case "compare": return csdiff;
                        case "concatenate": return csconcat;
                        case "index": return csindex;
                        case "pack": return cspack;
                        case "deploy": return csdeploy;
                        case "excel2cspro": return excel2cspro;
                        case "paradataconcat": return paradataconcatenate;
                        case "dataviewer": return dataviewer;
                    }
                    return null;
                }
            }
            return null;
        }
    }
}
