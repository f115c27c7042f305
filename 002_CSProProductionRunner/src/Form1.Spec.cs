/*
 * Reads the per-user settings from the registry and loads a saved spec file into the form, using
 * fields that the rest of Form1 also uses. LoadRegistrySettings falls back to a default for every
 * value when the key or the value is absent, then closes the form when SetCSProApplicationFiles
 * reports failure. LoadFile checks the header sections in a fixed order: "[Shutdown]" is optional,
 * then "[NumberProcesses]" with its count, an optional "[WindowTitle]", and "[PathReference]"
 * followed by "[Tree]". No control changes until all of them pass, and only then are the tree
 * nodes and the wildcard groups read.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CSProProductionRunner
{
    public partial class Form1
    {
        // where SettingsForm saves the settings that LoadRegistrySettings reads
        internal const string SettingsKey = @"Software\CSPro Production Runner";

        private void LoadRegistrySettings()
        {
            // OpenSubKey returns null when the key does not exist, and the key?. reads then fall
            // through to their defaults.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey))
            {
                // A value written by SettingsForm is an int, stored as a DWORD, so the cast
                // matches it. A missing value gives 0, which is the first entry in SettingsForm's
                // double-click list.
                doubleClickAction = (DoubleClickTask)(int)(key?.GetValue("DoubleClickAction") ?? 0);
                pffTextEditor = (string)key?.GetValue("TextEditor") ?? Path.Combine(Environment.SystemDirectory, "notepad.exe");
                // An empty string is what SettingsForm saves for "<Most Recent Version>".
                useCSProVersion = (string)key?.GetValue("CSProVersion") ?? "";
            }

            // the program can't run without the CSPro applications
            if (!SetCSProApplicationFiles())
                Close();
        }

        /// <summary>
        /// This reads what saveButton_Click writes. The tree goes into the selected group, or at
        /// the top when no group is selected, and the wildcard groups are added to the lists.
        /// </summary>
        private void LoadFile(string fileName)
        {
            try
            {
                using (TextReader tr = new StreamReader(fileName, true))
                {
                    // Passing true lets the reader detect the encoding from a byte-order mark.
                    // MissingMemberException only marks a malformed file here and is caught below.
                    if (tr.ReadLine() != "[CSPro Production Runner]")
                        throw new MissingMemberException();

                    string line = tr.ReadLine();
                    bool shutdown = line == "[Shutdown]";
                    if (shutdown)
                        line = tr.ReadLine();

                    int processes;
                    // For the lines "[NumberProcesses]" and "4", processes becomes 4. A missing or
                    // non-numeric count rejects the file.
                    if (line != "[NumberProcesses]" || !int.TryParse(tr.ReadLine(), out processes))
                        throw new MissingMemberException();

                    string title = null;
                    line = tr.ReadLine();
                    if (line == "[WindowTitle]")
                    {
                        title = tr.ReadLine();
                        line = tr.ReadLine();
                    }

                    if (line != "[PathReference]")
                        throw new MissingMemberException();
                    string referencePath = tr.ReadLine();
                    // ReadLine returns null at end of file, so a missing path is rejected, but an
                    // empty path line is accepted.
                    if (referencePath == null || tr.ReadLine() != "[Tree]")
                        throw new MissingMemberException();

                    shutdownBox.Checked = shutdown;
                    concurrentProcesses.Value = processes;
                    if (title != null)
                        Text = title;

                    TreeNodeCollection tnc = pffTree.Nodes;
                    if (pffTree.SelectedNode != null && ((PffTreeEntry)(pffTree.SelectedNode.Tag)).Group)
                        tnc = pffTree.SelectedNode.Nodes;

                    // A true result means a "[WildcardGroup]" line follows the tree. Each group is
                    // then a name line, its parameter lines and "[EndGroup]".
                    bool wildcardGroupFound = LoadNodes(tr, tnc, referencePath, fileName);
                    while (wildcardGroupFound)
                    {
                        string groupName = tr.ReadLine();
                        string parameters = null;
                        for (line = tr.ReadLine(); line != "[EndGroup]"; line = tr.ReadLine())
                        {
                            if (line == null || groupName == null)
                                throw new MissingMemberException();
                            // The lines "A" and "B" give "A" + NewLine + "B". Reaching end of file
                            // before "[EndGroup]" rejects the file.
                            parameters = parameters == null ? line : parameters + Environment.NewLine + line;
                        }
                        wildcardGroups.Add(groupName);
                        wildcardParameters.Add(parameters ?? "");
                        // Only a line that is exactly "[WildcardGroup]" starts another group. Any
                        // other line, or end of file, ends the loop.
                        wildcardGroupFound = tr.ReadLine() == "[WildcardGroup]";
                    }
                }
                // This is reached only when the whole file parsed. A failure leaves the previous
                // file name and the changesMade flag as they were.
                lastOpenedFilename = fileName;
                changesMade = false;
            }
            catch (Exception e) when (e is MissingMemberException || e is IOException)
            {
                // Tree nodes and wildcard groups already added before a failure in the wildcard
                // section stay in place.
                MessageBox.Show("\"" + fileName + "\" could not be loaded as a CSPro Production Runner file.");
            }

            // This runs after success and after failure alike.
            UpdateWildcardGroups();
        }
    }
}
