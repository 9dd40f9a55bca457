/*
 * Checks the controls that pick where events are read from: the log file and archive check boxes,
 * which shut each other out, and the two picker dialogs. The dialogs are modal, so a test sets
 * Answer before clicking, and FormTest's timer passes the open dialog to it. The asserts right
 * after the click rely on it returning only once the dialog has closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LogFinder.Tests
{
    public class PickerTests : FormTest
    {
        [Fact]
        public void LogFileAndArchiveCheckBoxesExcludeEachOther()
        {
            var archives = Get<CheckBox>("chkIncludeArchiveLogs");
            var logFile = Get<CheckBox>("chkOptionalLogFile");
            archives.Checked = true;
            // Checking the log file box turns the archive box off and disables it, and enables the
            // path box and Browse.
            logFile.Checked = true;
            Assert.True(Get<TextBox>("txtEvtxFilePath").Enabled);
            Assert.True(Get<Button>("btnBrowseLogFile").Enabled);
            Assert.False(archives.Checked);
            Assert.False(archives.Enabled);

            logFile.Checked = false;
            Assert.False(Get<TextBox>("txtEvtxFilePath").Enabled);
            Assert.False(Get<Button>("btnBrowseLogFile").Enabled);
            Assert.True(archives.Enabled);

            // The rule holds the other way round too.
            archives.Checked = true;
            Assert.False(logFile.Checked);
            Assert.False(logFile.Enabled);
        }

        [Fact]
        public void BrowseLogFilePutsTheChosenFileInItsBox()
        {
            string evtx = Path.Combine(Folder, "Archive-Security-2026.evtx");
            File.WriteAllText(evtx, "<Events/>");
            Get<CheckBox>("chkOptionalLogFile").Checked = true;
            string[] filters = null;
            Answer = dialog =>
            {
                // Read before ChooseFile writes into the editable combo box, so these are the
                // texts the dialog opened with, the file type filter among them.
                filters = dialog.Controls.OfType<ComboBox>().Select(c => c.Text).ToArray();
                ChooseFile(dialog, evtx);
            };
            Click("btnBrowseLogFile");

            Assert.Equal(evtx, Get<TextBox>("txtEvtxFilePath").Text);
            Assert.Contains("Event Log Files (*.evtx)", filters);
        }

        [Fact]
        public void ChoosePathPutsTheChosenFolderInThePathBox()
        {
            // The picker opens on the desktop folder; the test picks a folder in it.
            string desktop = Path.Combine(Folder, "Desktop");
            string evidence = Path.Combine(desktop, "Evidence");
            Directory.CreateDirectory(evidence);
            // The picker opens on the desktop folder this variable names; FormTest clears it again
            // in Dispose.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
            Answer = dialog =>
            {
                var tree = dialog.Controls.OfType<TreeView>().Single();
                TreeNode Node() => tree.SelectedNode?.Nodes.Cast<TreeNode>().SingleOrDefault(n => n.Text == "Evidence");
                // Messages are pumped until the selected desktop node shows a child named
                // Evidence; only then can it be selected.
                WaitUntil(() => Node() != null);
                tree.SelectedNode = Node();
                ((Button)dialog.AcceptButton).PerformClick();
            };
            Click("btnChoose");

            Assert.Equal(evidence, Get<TextBox>("txtLogPath").Text);
        }
    }
}
