/*
 * Checks what the results buttons do once a search has shown rows. The constructor writes two
 * deletions, one whose path holds double quotes, and runs the filter, so every test starts with
 * two grid rows. Export answers the save dialog with export.csv in the test folder. The tests then
 * check the CSV text, its opening in Notepad, the results window and the About window, each
 * through the modal dialog handed to Answer.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace LogFinder.Tests
{
    public class ResultsTests : FormTest
    {
        private readonly string csv;

        public ResultsTests()
        {
            csv = Path.Combine(Folder, "export.csv");
            var hourAgo = DateTime.Now.AddHours(-1);
            WriteLog("Security.evtx",
                Access(hourAgo, "alice", @"C:\Data\say ""hi"".txt", deleted: true),
                Access(hourAgo.AddMinutes(1), "bob", @"C:\Data\plan.xlsx", deleted: true));
            Filter();
        }

        private void Export()
        {
            Answer = dialog => ChooseFile(dialog, csv);
            Click("btnExportCSV");
        }

        [Fact]
        public void ExportWritesQuotedCsvAndEnablesOpen()
        {
            // Open stays off until a CSV has been written.
            Assert.False(Get<Button>("btnOpenExportedCSV").Enabled);
            Export();

            var rows = GridRows();
            // A header, then one line per grid row with each field in double quotes and inner
            // quotes doubled, so say "hi".txt is written say ""hi"".txt. The time is taken from
            // the grid cell, and alice's row must come first.
            Assert.Equal(new[]
            {
                "TimeCreated,UserName,ObjectName,Action",
                $"\"{rows[0][0]}\",\"alice\",\"C:\\Data\\say \"\"hi\"\".txt\",\"DELETION\"",
                $"\"{rows[1][0]}\",\"bob\",\"C:\\Data\\plan.xlsx\",\"DELETION\""
            }, File.ReadAllLines(csv));
            Assert.Equal(new[] { "CSV has exported successfully." }, Messages);
            Assert.True(Get<Button>("btnOpenExportedCSV").Enabled);
        }

        /// <summary>
        /// C library calls, so this test needs a libc to bind to, as on Linux.
        /// </summary>
        [DllImport("libc")] private static extern int dup(int fd);
        [DllImport("libc")] private static extern int dup2(int fd, int fd2);
        [DllImport("libc")] private static extern int open(string path, int flags, int mode);
        [DllImport("libc")] private static extern int close(int fd);

        [Fact]
        public void OpenExportedCsvRunsNotepadOnTheFile()
        {
            Export();
            // Notepad's stand-in prints the file to the standard output that it inherits: catch it in a file.
            string shown = Path.Combine(Folder, "notepad.out");
            // Saves standard output, then points descriptor 1 at notepad.out so a process started
            // now inherits it; open's own descriptor is closed once descriptor 1 holds the file.
            int stdout = dup(1);
            int file = open(shown, 0x1 | 0x40 | 0x200, Convert.ToInt32("644", 8));
            dup2(file, 1);
            close(file);
            try
            {
                Click("btnOpenExportedCSV");
                // plan.xlsx is in the last CSV line; the exact comparison below then checks the
                // whole output.
                WaitUntil(() => File.ReadAllText(shown).Contains("plan.xlsx"), 10);
            }
            finally
            {
                // Restored in finally, so the rest of the run writes to the real standard output
                // even if the click or the wait fails.
                dup2(stdout, 1);
                close(stdout);
            }
            Assert.Equal(File.ReadAllText(csv), File.ReadAllText(shown));
            Assert.Equal(new[] { "CSV has exported successfully." }, Messages);
        }

        [Fact]
        public void ViewShowsTheGridRowsInAWindow()
        {
            string[][] shown = null;
            Answer = dialog =>
            {
                var viewer = Assert.IsType<ResultsViewer>(dialog);
                shown = GridRows(viewer.Controls.OfType<DataGridView>().Single()).ToArray();
                viewer.Close();
            };
            Click("btnViewResults");

            Assert.Equal(GridRows(), shown);
            Assert.Equal(2, shown.Length);
        }

        [Fact]
        public void InformationOpensTheAboutWindow()
        {
            string text = null;
            Answer = dialog =>
            {
                text = string.Join("\n", Assert.IsType<AboutForm>(dialog).Controls.Cast<Control>().Select(c => c.Text));
                dialog.Close();
            };
            Click("btnInformation");

            Assert.Contains("LogSeeker", text);
            Assert.Contains("Include Security Archive Logs", text);
        }
    }
}
