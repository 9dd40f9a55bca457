/*
 * Runs Form1's search end to end. Each test writes Security events as Event XML into the test
 * folder's copy of the Windows log folder, sets the form's controls by name, runs the filter and
 * waits for the filter button to come back. It then checks the grid, logs.db or the message boxes
 * FormTest recorded. ObjectNames sorts the object-name cells, so the order in which rows reach the
 * grid matters only where a test reads a row by index. Unless a test sets them, the time boxes
 * keep their defaults, which these tests expect to cover the last hour but not three days back.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LogFinder.Tests
{
    public class FilterTests : FormTest
    {
        /// <summary>
        /// Taken once when the class is first used, so all its tests share one instant; every event
        /// time is an offset from it, and the expected time cell is this value cut to the second.
        /// </summary>
        private static readonly DateTime HourAgo = DateTime.Now.AddHours(-1);

        /// <summary>
        /// Four accesses: report.docx and plan.xlsx have a 4660 after them and moved.txt has none.
        /// written.txt has a 4660 but a mask other than Access's default, so the tests expect it in
        /// neither result list.
        /// </summary>
        private void WriteSecurityLog()
        {
            WriteLog("Security.evtx",
                Access(HourAgo, "alice", @"C:\Data\report.docx", deleted: true),
                Access(HourAgo.AddMinutes(5), "bob", @"C:\Data\moved.txt", deleted: false),
                Access(HourAgo.AddMinutes(10), "bob", @"C:\Data\written.txt", deleted: true, accessMask: "0x2"),
                Access(HourAgo.AddMinutes(15), "bob", @"C:\Other\plan.xlsx", deleted: true));
        }

        [Fact]
        public void DeletedFilesFromSecurityLogGoToGridAndDatabase()
        {
            WriteSecurityLog();
            Filter();

            // Only the two deletions count; plan.xlsx outside C:\Data is kept because FormTest
            // emptied the path box.
            Assert.Equal(new[] { @"C:\Data\report.docx", @"C:\Other\plan.xlsx" }, ObjectNames());
            var row = GridRows().First(r => r[2] == @"C:\Data\report.docx");
            // The event is written in UTC with fractions of a second and read back in local time,
            // so the cell must show HourAgo's local time cut to whole seconds, then user, path and
            // action.
            Assert.Equal(new[] { HourAgo.ToString("yyyy-MM-dd HH:mm:ss"), "alice", @"C:\Data\report.docx", "DELETION" }, row);
            // Each column is measured against this row's text in the grid's font, so no cell may
            // be cut short.
            foreach (DataGridViewColumn column in Grid.Columns)
                Assert.True(column.Width >= TextRenderer.MeasureText(row[column.Index], Grid.Font).Width, column.Name + " cuts its text");
            Assert.True(Get<Button>("btnViewResults").Enabled);
            Assert.True(Get<Button>("btnExportCSV").Enabled);

            // logs.db is opened relative to the current directory, which FormTest points at this
            // test's own new folder.
            using (var conn = new SQLiteConnection("Data Source=logs.db;Version=3;"))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand("SELECT ObjectName FROM logs ORDER BY ObjectName", conn))
                using (var reader = cmd.ExecuteReader())
                {
                    // Exactly the two grid rows are stored, in name order, with written.txt and
                    // moved.txt absent.
                    Assert.True(reader.Read());
                    Assert.Equal(@"C:\Data\report.docx", reader.GetString(0));
                    Assert.True(reader.Read());
                    Assert.Equal(@"C:\Other\plan.xlsx", reader.GetString(0));
                    Assert.False(reader.Read());
                }
            }
        }

        [Fact]
        public void DeletedFilesFromChosenEvtxFile()
        {
            // The file lies outside the log folder and no Security.evtx exists in this test, so
            // the one row can only come from the chosen file.
            string evtx = Path.Combine(Folder, "exported.evtx");
            // No Events root is written: the file is just the 4663 and its 4660, read as an XML
            // fragment.
            File.WriteAllText(evtx, Access(HourAgo, "carol", @"C:\Share\budget.xlsx", deleted: true));
            // Checking the box first enables the path box, as a user would have to.
            Get<CheckBox>("chkOptionalLogFile").Checked = true;
            Get<TextBox>("txtEvtxFilePath").Text = evtx;
            Filter();

            Assert.Equal(new[] { @"C:\Share\budget.xlsx" }, ObjectNames());
        }

        [Fact]
        public void ArchiveLogsDatedInRangeAreReadBesideSecurityLog()
        {
            WriteSecurityLog();
            // Archive names carry a local time down to milliseconds in the form
            // yyyy-MM-dd-HH-mm-ss-fff after Archive-Security-.
            string Archive(DateTime date) => "Archive-Security-" + date.ToString("yyyy-MM-dd-HH-mm-ss-fff") + ".evtx";
            // Rolled half an hour before HourAgo, inside the range, so it is read.
            WriteLog(Archive(HourAgo.AddMinutes(-30)), Access(HourAgo.AddMinutes(-40), "dave", @"C:\Data\archived.doc", deleted: true));
            // Rolled three days ago, outside the range, so it is skipped.
            WriteLog(Archive(DateTime.Now.AddDays(-3)), Access(HourAgo.AddMinutes(-50), "dave", @"C:\Data\old-archive.doc", deleted: true));
            // Rolled five minutes from now, after the range ends, yet it is still expected to be
            // read.
            WriteLog(Archive(DateTime.Now.AddMinutes(5)), Access(HourAgo.AddMinutes(-20), "dave", @"C:\Data\rolled-after-end.doc", deleted: true));
            // Rolled a day from now and skipped. Its event at HourAgo minus ten minutes lies
            // between two times that are found, so only the date in its name keeps it out.
            WriteLog(Archive(DateTime.Now.AddDays(1)), Access(HourAgo.AddMinutes(-10), "dave", @"C:\Data\later-archive.doc", deleted: true));
            Get<CheckBox>("chkIncludeArchiveLogs").Checked = true;
            Filter();

            Assert.Equal(new[] { @"C:\Data\archived.doc", @"C:\Data\report.docx", @"C:\Data\rolled-after-end.doc", @"C:\Other\plan.xlsx" }, ObjectNames());
        }

        [Fact]
        public void MovedOrRenamedFilesAreAccessesWithNoDeletionNear()
        {
            WriteSecurityLog();
            // The combo box text switches the search from deleted to moved or renamed files.
            Get<ComboBox>("cmbEventID").Text = "Moved or Renamed Files";
            Filter();

            // moved.txt is the only access with no 4660 after it; written.txt has one, so its
            // other mask does not bring it in here.
            Assert.Equal(new[] { @"C:\Data\moved.txt" }, ObjectNames());
            Assert.Equal("MOVE/RENAME", GridRows()[0][3]);
        }

        [Fact]
        public void UserPathFileNameAndTimeFiltersNarrowTheRows()
        {
            // ancient.docx lies three days back, outside the default range, so no step below lists
            // it.
            WriteLog("Security.evtx",
                Access(HourAgo, "alice", @"C:\Data\report.docx", deleted: true),
                Access(HourAgo.AddMinutes(5), "bob", @"C:\Data\plan.xlsx", deleted: true),
                Access(HourAgo.AddMinutes(10), "bob", @"C:\Other\report.txt", deleted: true),
                Access(DateTime.Now.AddDays(-3), "alice", @"C:\Data\ancient.docx", deleted: true));

            // Surrounding spaces and upper case must not stop the user name from matching bob.
            Get<TextBox>("txtUserName").Text = " BOB ";
            Filter();
            Assert.Equal(new[] { @"C:\Data\plan.xlsx", @"C:\Other\report.txt" }, ObjectNames());

            Get<TextBox>("txtUserName").Text = "";
            // Each step clears the previous box so it tests one filter alone; the lower-case path
            // still matches C:\Data.
            Get<TextBox>("txtLogPath").Text = @"c:\data";
            Filter();
            Assert.Equal(new[] { @"C:\Data\plan.xlsx", @"C:\Data\report.docx" }, ObjectNames());

            Get<TextBox>("txtLogPath").Text = "";
            // Report in another case matches both report files, in either folder.
            Get<TextBox>("txtFileName").Text = "Report";
            Filter();
            Assert.Equal(new[] { @"C:\Data\report.docx", @"C:\Other\report.txt" }, ObjectNames());

            // The start is HourAgo plus 3 minutes, set to the minute. For example, HourAgo at
            // 10:20:40 gives 10:23, which drops report.docx at 10:20:40 and keeps plan.xlsx at
            // 10:25:40.
            var start = HourAgo.AddMinutes(3);
            Get<TextBox>("txtFileName").Text = "";
            Get<ComboBox>("cmbStartDay").Text = start.Day.ToString();
            Get<ComboBox>("cmbStartMonth").Text = start.ToString("MMM", System.Globalization.CultureInfo.InvariantCulture);
            Get<ComboBox>("cmbStartYear").Text = start.Year.ToString();
            Get<ComboBox>("cmbStartHour").Text = start.ToString("HH");
            Get<ComboBox>("cmbStartMinute").Text = start.ToString("mm");
            Filter();
            Assert.Equal(new[] { @"C:\Data\plan.xlsx", @"C:\Other\report.txt" }, ObjectNames());
        }

        [Fact]
        public void CancelStopsTheFilterWithNoRows()
        {
            // 20000 deletions make 40000 events, so the search is still going when Cancel is
            // clicked; times wrap every 3000 seconds, staying within 50 minutes after HourAgo.
            WriteLog("Security.evtx", string.Concat(Enumerable.Range(0, 20000)
                .Select(i => Access(HourAgo.AddSeconds(i % 3000), "alice", @"C:\Data\file" + i, deleted: true))));
            Click("btnFilter");
            // Clicked straight after the filter click, with no messages pumped between them.
            Click("btnCancel");
            WaitUntil(() => Get<Button>("btnFilter").Enabled);

            // A cancelled run shows no rows, turns Cancel and export off and raises no message
            // box.
            Assert.Empty(GridRows());
            Assert.False(Get<Button>("btnCancel").Enabled);
            Assert.False(Get<Button>("btnExportCSV").Enabled);
            Assert.Empty(Messages);
        }

        [Fact]
        public void HandlerReportsBadRangesAndMissingFiles()
        {
            WriteSecurityLog();
            var endDay = Get<ComboBox>("cmbEndDay");
            // The end day is saved so the end date can be put back after the bad ranges.
            string day = endDay.Text;
            endDay.Text = "1";
            Get<ComboBox>("cmbEndMonth").Text = "Jan";
            // An end on 1 Jan of the first listed year, which the test expects to fall before the
            // start.
            Get<ComboBox>("cmbEndYear").SelectedIndex = 0;
            Filter();
            // 31 Feb is no date at all, the second kind of error.
            endDay.Text = "31";
            Get<ComboBox>("cmbEndMonth").Text = "Feb";
            Filter();
            // Puts the end date back to today's month and year and the saved day, so the later
            // runs use a valid range.
            Get<ComboBox>("cmbEndMonth").Text = DateTime.Now.ToString("MMM", System.Globalization.CultureInfo.InvariantCulture);
            Get<ComboBox>("cmbEndYear").Text = DateTime.Now.Year.ToString();
            endDay.Text = day;

            Get<CheckBox>("chkOptionalLogFile").Checked = true;
            // A chosen file that does not exist must be reported with its path.
            Get<TextBox>("txtEvtxFilePath").Text = Path.Combine(Folder, "missing.evtx");
            Filter();
            // Unchecked again, since the archive box stays disabled while this one is checked.
            Get<CheckBox>("chkOptionalLogFile").Checked = false;

            Get<CheckBox>("chkIncludeArchiveLogs").Checked = true;
            // No archive file exists: the Security rows still show, and one message reports the
            // missing archives.
            Filter();
            Assert.Equal(new[] { @"C:\Data\report.docx", @"C:\Other\plan.xlsx" }, ObjectNames());
            // Deleting the whole log folder must make the next run report it by its Windows path.
            Directory.Delete(Path.Combine(Folder, LogFolder), true);
            Filter();

            // Messages holds every message box in the order shown, so each of the five runs above
            // raises exactly one.
            Assert.Equal(new[]
            {
                "'End Time' cannot be before 'Start Time'",
                "Error: Invalid date combination",
                "Specified EVTX file does not exist:\n" + Path.Combine(Folder, "missing.evtx"),
                "Verilen tarih aralığında archive dosyası bulunamadı.",
                @"Logs klasörü bulunamadı: C:\Windows\System32\winevt\Logs"
            }, Messages);
            // The failed last run leaves no rows, though the run before it showed two.
            Assert.Empty(GridRows());
        }

        [Fact]
        public void UserNameHeaderListsUsersAndFiltersTheGrid()
        {
            WriteSecurityLog();
            Filter();
            // The user list box is a private field of Form1, reached by reflection.
            var users = (ComboBox)typeof(Form1).GetField("userFilterComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
            // OnColumnHeaderMouseClick is protected; invoking it raises the grid's header click as
            // a mouse click would.
            var header = typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
            int column = Grid.Columns["UserName"].Index;
            // Row index -1 is the header row.
            header.Invoke(Grid, new object[] { new DataGridViewCellMouseEventArgs(column, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });

            Assert.True(users.Visible);
            // All comes first, then the users of the listed rows.
            Assert.Equal(new[] { "All", "alice", "bob" }, users.Items.Cast<string>());
            // Picking a user narrows the rows at once, with no new search or waiting, and hides
            // the list.
            users.SelectedItem = "bob";
            Assert.Equal(new[] { @"C:\Other\plan.xlsx" }, ObjectNames());
            Assert.False(users.Visible);
            users.SelectedItem = "All";
            Assert.Equal(new[] { @"C:\Data\report.docx", @"C:\Other\plan.xlsx" }, ObjectNames());
        }
    }
}
