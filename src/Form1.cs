/*
 * Searches the Windows Security event log, a chosen .evtx file, or the Security log plus its
 * archive files for file deletions or moves and renames in a user-chosen time range, and shows the
 * hits in a grid. btnFilter_Click reads the form inputs, runs RunFiltering or RunFilteringMove
 * once per source on a worker thread, merges the per-source tables, saves them to the SQLite file
 * logs.db in the working directory and binds the merged table to the grid. Both scans pair
 * DELETE-access 4663 events with 4660 events by time through IsTimeNear. logs.db is emptied at the
 * start of each run and then feeds the user-name dropdown that opens under the UserName column
 * header. The grid's current table can be exported to CSV, and the last exported file can be
 * opened in Notepad.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MetroFramework;
using System.Data.SQLite;
using System.IO;
using MetroFramework.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;
using LogFinder.Properties;
using System.Reflection;
using MetroFramework.Components;
using MetroFramework.Controls;

namespace LogFinder
{
    /// <summary>
    /// Main window: owns the filter inputs, the results grid, the cancellation source of the
    /// running search and the path of the last CSV export, and holds all the search, storage and
    /// export logic.
    /// </summary>
    public class Form1 : MetroForm
    {
        /// <summary>
        /// Dropdown created in InitializeForm rather than in the designer. It floats over the grid
        /// just under the UserName header and lists "All" plus the distinct names found in logs.db.
        /// </summary>
        private ComboBox userFilterComboBox;
        /// <summary>
        /// Counts CheckedChanged events of chkOptionalLogFile. The box starts unchecked and each
        /// event is a flip, so an odd count means it is now checked.
        /// </summary>
        private int optionalLogFileChangeCount = 0;
        /// <summary>
        /// Set only after a CSV export succeeds. btnOpenExportedCSV_Click opens this path.
        /// </summary>
        private string _lastExportedCsvPath;

        /// <summary>
        /// Source of the token passed to every filtering call of one search. It is replaced at each
        /// search and cancelled by btnCancel_Click.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        private IContainer components = null;
        private ProgressBar progressBar1;
        private MetroLabel lblProgress;
        private MetroButton btnCancel;
        private MetroButton btnExportCSV;
        private MetroButton btnOpenExportedCSV;
        private MetroButton btnViewResults;
        private MetroCheckBox chkIncludeArchiveLogs;
        private MetroCheckBox chkOptionalLogFile;
        private MetroButton btnBrowseLogFile;
        private MetroTextBox txtEvtxFilePath;
        private MetroTextBox information1;
        private MetroTextBox txtLogPath;
        private MetroButton btnChoose;
        private MetroLabel lblUserName;
        private MetroTextBox txtUserName;
        private MetroLabel lblFileName;
        private MetroTextBox txtFileName;
        private MetroLabel lblStartingTime;
        private MetroComboBox cmbStartDay;
        private MetroComboBox cmbStartMonth;
        private MetroComboBox cmbStartYear;
        private MetroComboBox cmbEventID;
        private MetroLabel lblStartHour;
        private MetroComboBox cmbStartHour;
        private MetroComboBox cmbStartMinute;
        private MetroLabel lblEndingTime;
        private MetroComboBox cmbEndDay;
        private MetroComboBox cmbEndMonth;
        private MetroComboBox cmbEndYear;
        private MetroLabel lblEndHour;
        private MetroComboBox cmbEndHour;
        private MetroComboBox cmbEndMinute;
        private MetroButton btnFilter;
        private MetroGrid dataGridViewMain;
        private PictureBox pictureBox1;
        private MetroButton btnInformation;

        /// <summary>
        /// Builds the controls, disables the export and view buttons until a search has finished,
        /// and applies a blue light Metro theme. The window icon comes from an embedded resource
        /// and is simply skipped when that resource is missing.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
           btnExportCSV.Enabled = false;
            btnViewResults.Enabled = false;

            // The Icon is built while the stream is still open, because the using block disposes
            // the stream right after.
            using (var iconStream = Assembly.GetExecutingAssembly()
                    .GetManifestResourceStream("LogFinder.LogFinder.ico"))
            {
                if (iconStream != null)
                {
                    this.Icon = new Icon(iconStream);
                }
            }

            var styleManager = new MetroStyleManager
            {
                Owner = this,
            };

            this.StyleManager = styleManager;
            styleManager.Style = MetroColorStyle.Blue;
            styleManager.Theme = MetroThemeStyle.Light;
        }

        /// <summary>
        /// Load runs after the constructor, so the combo items, defaults and runtime-created
        /// controls are set up once the designer controls exist.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }

        /// <summary>
        /// Puts the form in its idle state and wires the runtime pieces. The evtx path box and its
        /// browse button stay disabled until chkOptionalLogFile is checked. The order matters: the
        /// combos must be filled before SetDefaultValues writes their text, and userFilterComboBox
        /// is added to Controls before the MouseDown loop, so it receives the handler too.
        /// </summary>
        private void InitializeForm()
        {
            btnCancel.Enabled = false;
            btnExportCSV.Enabled = false;
            btnViewResults.Enabled = false;
            txtEvtxFilePath.Enabled = false;
            btnBrowseLogFile.Enabled = false;
            btnOpenExportedCSV.Enabled = false;
            PopulateComboBoxes();
            SetDefaultValues();
            dataGridViewMain.ColumnHeaderMouseClick += dataGridViewMain_ColumnHeaderMouseClick;
            userFilterComboBox = new ComboBox();
            userFilterComboBox.Visible = false;
            userFilterComboBox.BackColor = Color.LightGray; 
            userFilterComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            userFilterComboBox.SelectedIndexChanged += UserFilterComboBox_SelectedIndexChanged;
            this.Controls.Add(userFilterComboBox);

            // Turning off column sorting after every bind means a header click no longer reorders
            // the rows; ColumnHeaderMouseClick still fires and is left to the user-name filter.
            dataGridViewMain.DataBindingComplete += (s, e) =>
            {
                foreach (DataGridViewColumn col in dataGridViewMain.Columns)
                {
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            };

            // The handler is attached to the form and to each control already in Controls at this
            // point. Clicks on any of them hide the floating dropdown when they land outside it.
            // Controls added later do not get the handler.
            this.MouseDown += Form1_MouseDown;
            foreach (Control c in this.Controls)
            {
                c.MouseDown += Form1_MouseDown;
            }
        }

        /// <summary>
        /// Refills the floating dropdown from logs.db. "All" is always the first item, even when
        /// the file is missing. The names come back distinct and sorted by SQLite, so a name that
        /// appears in many rows is listed once.
        /// </summary>
        private void LoadUserFilterItems()
        {
  
            userFilterComboBox.Items.Clear();
            userFilterComboBox.Items.Add("All");
            string dbFile = "logs.db";
            if (!File.Exists(dbFile)) return;

            using (var conn = new SQLiteConnection($"Data Source={dbFile};Version=3;"))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand("SELECT DISTINCT UserName FROM logs ORDER BY UserName", conn))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string userName = reader.GetString(0);
                        userFilterComboBox.Items.Add(userName);
                    }
                }
            }
            // Showing "All" again must not reload the grid from disk over the rows and column sizes just set.
            userFilterComboBox.SelectedIndexChanged -= UserFilterComboBox_SelectedIndexChanged;
            userFilterComboBox.SelectedIndex = 0;
            userFilterComboBox.SelectedIndexChanged += UserFilterComboBox_SelectedIndexChanged;
        }

        /// <summary>
        /// Hides the floating dropdown when a click falls outside it. The cursor is converted into
        /// the dropdown's own coordinates because the sender can be any control, and each control
        /// reports e.Location in its own space. For example, a click 5 px left of the dropdown
        /// gives X = -5 and hides it.
        /// </summary>
        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            if (userFilterComboBox.Visible)
            {
                var comboLocation = userFilterComboBox.PointToClient(Cursor.Position);
                if (comboLocation.X < 0 || comboLocation.Y < 0 ||
                    comboLocation.X > userFilterComboBox.Width || comboLocation.Y > userFilterComboBox.Height)
                {
                    userFilterComboBox.Visible = false;
                }
            }
        }

        /// <summary>
        /// Only a click on the header of the column named "UserName" opens the dropdown. A click on
        /// any other header hides it.
        /// </summary>
        private void dataGridViewMain_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dataGridViewMain.Columns[e.ColumnIndex].Name == "UserName")
            {
                ShowUserNameFilterComboBox(e.ColumnIndex);
            }
            else
            {
                userFilterComboBox.Visible = false;
            }
        }

        /// <summary>
        /// Row index -1 asks for the header cell's rectangle. Its bottom-left corner is taken from
        /// grid coordinates to screen coordinates and then to form coordinates, so the dropdown
        /// sits just under the header with the column's width, whatever panels the grid is nested
        /// in.
        /// </summary>
        private void ShowUserNameFilterComboBox(int colIndex)
        {
            var headerRect = dataGridViewMain.GetCellDisplayRectangle(colIndex, -1, true);
            var screenPoint = dataGridViewMain.PointToScreen(new Point(headerRect.X, headerRect.Y + headerRect.Height));
            var clientPoint = this.PointToClient(screenPoint);

            userFilterComboBox.SetBounds(clientPoint.X, clientPoint.Y, headerRect.Width, userFilterComboBox.Height);
            userFilterComboBox.Visible = true;
            userFilterComboBox.BringToFront();
            userFilterComboBox.Focus();
        }

        /// <summary>
        /// "All" reloads every row of logs.db, and any other name loads only that user's rows.
        /// Either way the grid's DataSource is replaced, so a CSV export afterwards writes only
        /// what is shown.
        /// </summary>
        private void UserFilterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selected = userFilterComboBox.SelectedItem?.ToString();
            if (string.IsNullOrEmpty(selected)) return;

            if (selected == "All")
            {
                if (File.Exists("logs.db"))
                {
                    // If logs.db exists but its logs table is missing, the query throws here and
                    // the exception is not caught in this handler.
                    dataGridViewMain.DataSource = LoadAllLogs();
                }
                else
                {
                    dataGridViewMain.DataSource = null;
                }
            }
            else
            {
                DataTable filteredTable = FilterByUser(selected);
                dataGridViewMain.DataSource = filteredTable;
            }
            userFilterComboBox.Visible = false;
        }

        /// <summary>
        /// Matches the whole name without regard to case: both sides are lowered, so "Admin" and
        /// "ADMIN" select the same rows. This differs from txtUserName, which is matched as a
        /// substring. A missing file gives an empty table with no columns.
        /// </summary>
        private DataTable FilterByUser(string userName)
        {
            DataTable table = new DataTable();
            string dbFile = "logs.db";

            if (!File.Exists(dbFile)) return table;

            using (var conn = new SQLiteConnection($"Data Source={dbFile};Version=3;"))
            {
                conn.Open();
                // The name is bound as a parameter, so quotes or other SQL characters in a user
                // name stay plain data.
                using (var cmd = new SQLiteCommand("SELECT * FROM logs WHERE LOWER(UserName) = @userName", conn))
                {
                    cmd.Parameters.AddWithValue("@userName", userName.ToLower());
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(table);
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// Reads every row of logs.db into a new table. A missing file gives an empty table with no
        /// columns.
        /// </summary>
        private DataTable LoadAllLogs()
        {
            DataTable table = new DataTable();
            string dbFile = "logs.db";
            if (!File.Exists(dbFile)) return table;

            using (var conn = new SQLiteConnection($"Data Source={dbFile};Version=3;"))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand("SELECT * FROM logs", conn))
                using (var adapter = new SQLiteDataAdapter(cmd))
                {
                    adapter.Fill(table);
                }
            }
            return table;
        }

        /// <summary>
        /// Fills the date and time combos with the text forms that SetDefaultValues and
        /// ParseDateTime expect: unpadded days, three-letter English months, and two-digit hours
        /// and minutes. Days always run 1 to 31 whatever the month; an impossible day such as 31
        /// with "Feb" is only rejected when ParseDateTime builds the DateTime.
        /// </summary>
        private void PopulateComboBoxes()
        {
            for (int i = 1; i <= 31; i++)
            {
                cmbStartDay.Items.Add(i.ToString());
                cmbEndDay.Items.Add(i.ToString());
            }

            string[] months = { "Jan", "Feb", "Mar", "Apr", "May", "Jun",
                        "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
            cmbStartMonth.Items.AddRange(months);
            cmbEndMonth.Items.AddRange(months);

            int currentYear = DateTime.Now.Year;
            // Eleven years centred on the current year Y: Y-5 through Y+5.
            for (int i = currentYear - 5; i <= currentYear + 5; i++)
            {
                cmbStartYear.Items.Add(i.ToString());
                cmbEndYear.Items.Add(i.ToString());
            }

            for (int i = 0; i <= 23; i++)
            {
                cmbStartHour.Items.Add(i.ToString("00"));
                cmbEndHour.Items.Add(i.ToString("00"));
            }

            for (int i = 0; i <= 59; i++)
            {
                cmbStartMinute.Items.Add(i.ToString("00"));
                cmbEndMinute.Items.Add(i.ToString("00"));
            }

            string[] eventIDs = { "Deleted Files", "Moved or Renamed Files" };
            cmbEventID.Items.AddRange(eventIDs);
        }

        /// <summary>
        /// The default range runs from midnight at the start of yesterday up to the current minute.
        /// InvariantCulture keeps the month text as "Jan".."Dec" under any UI language, so
        /// GetMonthFromAbbreviation can read it back. "D2" turns hour 7 into "07" to match the
        /// combo items.
        /// </summary>
        private void SetDefaultValues()
        {
            var now = DateTime.Now;
            var yesterday = now.AddDays(-1);

            cmbStartDay.Text = yesterday.Day.ToString();
            cmbStartMonth.Text = yesterday.ToString("MMM", System.Globalization.CultureInfo.InvariantCulture);
            cmbStartYear.Text = yesterday.Year.ToString();
            cmbStartHour.Text = "00";
            cmbStartMinute.Text = "00";

            cmbEndDay.Text = now.Day.ToString();
            cmbEndMonth.Text = now.ToString("MMM", System.Globalization.CultureInfo.InvariantCulture);
            cmbEndYear.Text = now.Year.ToString();
            cmbEndHour.Text = now.Hour.ToString("D2");
            cmbEndMinute.Text = now.Minute.ToString("D2");

            cmbEventID.Text = "Deleted Files";
        }

        /// <summary>
        /// Picks a folder, not a file, despite the title. The chosen path goes into txtLogPath,
        /// whose text btnFilter_Click uses as a substring filter on the object name of each event.
        /// </summary>
        private void btnChoose_Click(object sender, EventArgs e)
        {
            CommonOpenFileDialog dialog = new CommonOpenFileDialog();

            dialog.IsFolderPicker = true;
            dialog.Title = "Choose a file for analyzing:";
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                txtLogPath.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Picks one .evtx file into txtEvtxFilePath. That path is used only when
        /// chkOptionalLogFile is checked.
        /// </summary>
        private void btnBrowseLogFile_Click(object sender, EventArgs e)
        {
            CommonOpenFileDialog dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = false;
            dialog.Title = "Choose an .evtx file for analyzing:";
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            dialog.Filters.Add(new CommonFileDialogFilter("Event Log Files (*.evtx)", "*.evtx"));

            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                txtEvtxFilePath.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Runs one search from start to end on the UI thread, awaiting each filtering call on the
        /// thread pool. Filter text is trimmed and lowered once here, so the scans compare
        /// lowercase against lowercase. A cancellation surfaces as OperationCanceledException from
        /// the awaited task and ends the search quietly. The finally block runs on every exit,
        /// including the early returns, so the buttons and the user dropdown are always reset.
        /// </summary>
        private async void btnFilter_Click(object sender, EventArgs e)
        {
            string dbDiskPath = "logs.db";

            // The on-disk rows of the previous search are deleted before anything else. A search
            // that fails or is cancelled therefore leaves logs.db empty, not holding old results.
            ClearLogsTable(dbDiskPath);
            dataGridViewMain.DataSource = null;
            dataGridViewMain.Rows.Clear();
            dataGridViewMain.Columns.Clear();

            btnViewResults.Enabled = false;
            btnExportCSV.Enabled = false;
            btnFilter.Enabled = false;
            btnCancel.Enabled = true;

            progressBar1.Style = ProgressBarStyle.Marquee;
            this.progressBar1.Visible = true;
            this.lblProgress.Text = "Filtering...";

            // Cancels any earlier source before replacing it, so a task still holding the old
            // token stops at its next record.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();

            try
            {
                DateTime startTime = ParseDateTime(
                    cmbStartDay.Text,
                    cmbStartMonth.Text,
                    cmbStartYear.Text,
                    cmbStartHour.Text,
                    cmbStartMinute.Text
                );
                DateTime endTime = ParseDateTime(
                    cmbEndDay.Text,
                    cmbEndMonth.Text,
                    cmbEndYear.Text,
                    cmbEndHour.Text,
                    cmbEndMinute.Text
                );

                // Equal start and end times pass this check; only an end strictly earlier than the
                // start is refused.
                if (endTime < startTime)
                {
                    MessageBox.Show("'End Time' cannot be before 'Start Time'");
                    return;
                }

                string userFilter = this.txtUserName.Text.Trim().ToLower();
                string pathFilter = this.txtLogPath.Text.Trim().ToLower();
                string fileNameFilter = txtFileName.Text.Trim().ToLower();

                bool openEvtFile = chkOptionalLogFile.Checked;          
                bool includeArchiveLogs = chkIncludeArchiveLogs.Checked;
                List<DataTable> tables = new List<DataTable>();

                string eventIdDropdown = cmbEventID.Text;


                switch (eventIdDropdown)
                {
                    case "Deleted Files":
                        {
                            if (openEvtFile)
                            {
                                string evtxFilePath = txtEvtxFilePath.Text.Trim();
                                if (!File.Exists(evtxFilePath))
                                {
                                    MessageBox.Show("Specified EVTX file does not exist:\n" + evtxFilePath);
                                    return;
                                }

                                // Task.Run keeps the blocking event-log reads off the UI thread.
                                // After the await the method resumes on the UI thread, so the
                                // controls can be touched again.
                                DataTable deletionTable = await Task.Run(() =>
                                    RunFiltering(startTime, endTime, userFilter, pathFilter, fileNameFilter,
                                                 dbDiskPath, _cancellationTokenSource.Token,
                                                 useEvtxFile: true, evtxFilePath: evtxFilePath));
                                tables.Add(deletionTable);
                            }
                            else
                            {
                                if (includeArchiveLogs)
                                {
                                    // The archive files are looked up in this fixed Windows log
                                    // folder, not in the folder chosen with btnChoose.
                                    string archiveFolder = @"C:\Windows\System32\winevt\Logs";
                                    if (!Directory.Exists(archiveFolder))
                                    {
                                        MessageBox.Show("Logs klasörü bulunamadı: " + archiveFolder);
                                        return;
                                    }

                                    // Names that ExtractDateFromArchiveFileName cannot read get a
                                    // null date and are dropped. Sorting by date keeps the range
                                    // cut below correct. Example with start 10:00 and end 12:00,
                                    // archives dated 09:00, 11:00, 13:00 and 15:00: the Where
                                    // keeps 11:00, 13:00 and 15:00, firstAfterEnd is 1, and
                                    // RemoveRange(2, 1) drops 15:00.
                                    var archiveFiles = Directory.GetFiles(archiveFolder, "Archive-Security-*.evtx")
                                        .Select(f => new { File = f, Date = ExtractDateFromArchiveFileName(f) })
                                        .Where(x => x.Date.HasValue &&
                                                    x.Date.Value >= startTime)
                                        .OrderBy(x => x.Date.Value)
                                        .ToList();
                                    // An archive holds the events before its rollover date, so the first one rolled over after the end is read too.
                                    int firstAfterEnd = archiveFiles.FindIndex(x => x.Date.Value > endTime);
                                    if (firstAfterEnd >= 0)
                                        archiveFiles.RemoveRange(firstAfterEnd + 1, archiveFiles.Count - firstAfterEnd - 1);

                                    // This only informs the user; the search goes on and the live
                                    // Security log is still read below.
                                    if (archiveFiles.Count == 0)
                                    {
                                        MessageBox.Show("Verilen tarih aralığında archive dosyası bulunamadı.");
                                    }

                                    // Archives are read one at a time, oldest first. Each gets its
                                    // own in-memory scan, and its table is appended in that order.
                                    foreach (var archive in archiveFiles)
                                    {
                                        DataTable archiveTable = await Task.Run(() =>
                                            RunFiltering(startTime, endTime, userFilter, pathFilter, fileNameFilter,
                                                         dbDiskPath, _cancellationTokenSource.Token,
                                                         useEvtxFile: true, evtxFilePath: archive.File));
                                        tables.Add(archiveTable);
                                    }

                                    // The live Security log is read last, so its rows come after
                                    // all archive rows in the merged table.
                                    DataTable mainSecurityTable = await Task.Run(() =>
                                        RunFiltering(startTime, endTime, userFilter, pathFilter, fileNameFilter,
                                                     dbDiskPath, _cancellationTokenSource.Token,
                                                     useEvtxFile: false, evtxFilePath: ""));
                                    tables.Add(mainSecurityTable);
                                }
                                else
                                {
                                    DataTable mainSecurityTable = await Task.Run(() =>
                                        RunFiltering(startTime, endTime, userFilter, pathFilter, fileNameFilter,
                                                     dbDiskPath, _cancellationTokenSource.Token,
                                                     useEvtxFile: false, evtxFilePath: ""));
                                    tables.Add(mainSecurityTable);
                                }
                            }
                        }
                        break;

                    case "Moved or Renamed Files":
                        {
                            // Same source choice as the deletion case, with RunFilteringMove in
                            // place of RunFiltering.
                            if (openEvtFile)
                            {
                                string evtxFilePath = txtEvtxFilePath.Text.Trim();
                                if (!File.Exists(evtxFilePath))
                                {
                                    MessageBox.Show("Specified EVTX file does not exist:\n" + evtxFilePath);
                                    return;
                                }

                                DataTable moveTable = await Task.Run(() =>
                                    RunFilteringMove(startTime, endTime, userFilter, pathFilter, fileNameFilter,
                                                     dbDiskPath, _cancellationTokenSource.Token,
                                                     useEvtxFile: true, evtxFilePath: evtxFilePath));
                                tables.Add(moveTable);
                            }
                            else
                            {
                                if (includeArchiveLogs)
                                {
                                    string archiveFolder = @"C:\Windows\System32\winevt\Logs";
                                    if (!Directory.Exists(archiveFolder))
                                    {
                                        MessageBox.Show("Logs klasörü bulunamadı: " + archiveFolder);
                                        return;
                                    }

                                    var archiveFiles = Directory.GetFiles(archiveFolder, "Archive-Security-*.evtx")
                                        .Select(f => new { File = f, Date = ExtractDateFromArchiveFileName(f) })
                                        .Where(x => x.Date.HasValue &&
                                                    x.Date.Value >= startTime)
                                        .OrderBy(x => x.Date.Value)
                                        .ToList();
                                    // An archive holds the events before its rollover date, so the first one rolled over after the end is read too.
                                    int firstAfterEnd = archiveFiles.FindIndex(x => x.Date.Value > endTime);
                                    if (firstAfterEnd >= 0)
                                        archiveFiles.RemoveRange(firstAfterEnd + 1, archiveFiles.Count - firstAfterEnd - 1);

                                    if (archiveFiles.Count == 0)
                                    {
                                        MessageBox.Show("Verilen tarih aralığında archive dosyası bulunamadı.");
                                    }

                                    foreach (var archive in archiveFiles)
                                    {
                                        DataTable archiveMoveTable = await Task.Run(() =>
                                            RunFilteringMove(startTime, endTime, userFilter, pathFilter, fileNameFilter,
                                                             dbDiskPath, _cancellationTokenSource.Token,
                                                             useEvtxFile: true, evtxFilePath: archive.File));
                                        tables.Add(archiveMoveTable);
                                    }

                                    DataTable mainSecurityMoveTable = await Task.Run(() =>
                                        RunFilteringMove(startTime, endTime, userFilter, pathFilter, fileNameFilter,
                                                         dbDiskPath, _cancellationTokenSource.Token,
                                                         useEvtxFile: false, evtxFilePath: ""));
                                    tables.Add(mainSecurityMoveTable);
                                }
                                else
                                {
                                    DataTable mainSecurityMoveTable = await Task.Run(() =>
                                        RunFilteringMove(startTime, endTime, userFilter, pathFilter, fileNameFilter,
                                                         dbDiskPath, _cancellationTokenSource.Token,
                                                         useEvtxFile: false, evtxFilePath: ""));
                                    tables.Add(mainSecurityMoveTable);
                                }
                            }
                        }
                        break;

                    default:
                        {
                            MessageBox.Show("Please select a valid Event ID.");
                            return;
                        }
                }

                // Merges the per-source tables in the order they were added. Repeats across
                // sources are not removed, because each scan only removes repeats within its own
                // source.
                DataTable finalTable = MergeDataTables(tables);
                // Yields before the save and the grid binding. Those steps continue on the UI
                // thread, because this handler awaits on that thread's context.
                await Task.Yield();
                // Saving after the merge makes logs.db hold exactly the rows shown.
                // LoadUserFilterItems, FilterByUser and LoadAllLogs all read it back later.
                SaveDataTableToDisk(finalTable, dbDiskPath);
                dataGridViewMain.DataSource = finalTable;

                dataGridViewMain.AllowUserToAddRows = false;
                lblProgress.Text = "Completed";
                btnViewResults.Enabled = true;
                dataGridViewMain.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                // Each column is first sized to its cells, with ObjectName filling the rest. The
                // loop then reads the computed widths and switches each column to manual sizing
                // with that same width, so the layout stops changing and the user can drag the
                // columns.
                if (dataGridViewMain.Columns.Count >= 3)
                {
                    dataGridViewMain.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;  // TimeCreated
                    dataGridViewMain.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;  // UserName
                    dataGridViewMain.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;      // ObjectName
                    dataGridViewMain.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;  // Action

                    foreach (DataGridViewColumn col in dataGridViewMain.Columns)
                    {
                        // The width must be read while the automatic mode is still active, since
                        // that is when Width holds the measured size.
                        int currentWidth = col.Width;
                        col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                        col.Width = currentWidth;

                        col.Resizable = DataGridViewTriState.True;
                    }
                }

                btnExportCSV.Enabled = true;
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message);
            }
            finally
            {
                // Rebuilding the dropdown here reflects whatever logs.db now holds, whether that
                // is the new results or an empty table after an error.
                LoadUserFilterItems();
                progressBar1.Style = ProgressBarStyle.Blocks;
                btnFilter.Enabled = true;
                btnCancel.Enabled = false;
            }
        }

        /// <summary>
        /// Reads the rollover time from an archive name split on '-'. A name shaped like
        /// Archive-Security-YYYY-MM-DD-hh-mm-ss-n gives nine parts. Parts 2 to 7 are rebuilt into
        /// "YYYY-MM-DD hh:mm:ss" and parsed exactly, and the ninth part is not read. Fewer than
        /// nine parts, or any text that does not parse, gives null, so the file is skipped.
        /// </summary>
        private static DateTime? ExtractDateFromArchiveFileName(string filePath)
        {
            string fileName = Path.GetFileNameWithoutExtension(filePath);
            var parts = fileName.Split('-');
            if (parts.Length < 9)
                return null;
            try
            {
                string datePart = parts[2] + "-" + parts[3] + "-" + parts[4] + " " + parts[5] + ":" + parts[6] + ":" + parts[7];
                return DateTime.ParseExact(datePart, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The result takes the schema of the first table and then the rows of all tables in list
        /// order. ImportRow copies each row, leaving the source tables unchanged. An empty or null
        /// list gives a table with no columns.
        /// </summary>
        private static DataTable MergeDataTables(List<DataTable> tables)
        {
            if (tables == null || tables.Count == 0)
                return new DataTable();

            DataTable merged = tables[0].Clone();

            foreach (var dt in tables)
            {
                foreach (DataRow row in dt.Rows)
                {
                    merged.ImportRow(row);
                }
            }
            return merged;
        }

        /// <summary>
        /// Finds deletions in one source. The first pass collects and sorts the UTC times of every
        /// 4660 (object deleted) event in the range. The second pass keeps 4663 (object access)
        /// events that requested DELETE access and fall within one second of some 4660 event. Those
        /// are filtered, de-duplicated and staged in an in-memory SQLite database, and the returned
        /// table is read back from its logs table with the columns TimeCreated, UserName,
        /// ObjectName and Action.
        /// </summary>
        private DataTable RunFiltering(
            DateTime startTime,
            DateTime endTime,
            string userFilter,
            string pathFilter,
            string fileNameFilter,
            string dbDiskPath,
            CancellationToken token,
            bool useEvtxFile,
            string evtxFilePath)
        {
            DataTable dtLogs = new DataTable();

            // An in-memory database exists only while this connection is open, so each call starts
            // empty and shares nothing with other calls or with logs.db.
            using (var conn = new SQLiteConnection("Data Source=:memory:;Version=3;"))
            {
                conn.Open();

                using (var cmdCreate = new SQLiteCommand(@"
CREATE TABLE logs (
    TimeCreated TEXT,
    UserName TEXT,
    ObjectName TEXT,
    Action TEXT
);", conn))
                {
                    cmdCreate.ExecuteNonQuery();
                }

                using (var cmdCreateUsers = new SQLiteCommand(@"
CREATE TABLE Users (
    UserName TEXT PRIMARY KEY
);", conn))
                {
                    cmdCreateUsers.ExecuteNonQuery();
                }

                // Either the file path or the log name "Security", and the PathType below must
                // match that choice.
                string logSource = useEvtxFile ? evtxFilePath : "Security";

                string query4660 =
                    "*[System[(EventID=4660) and TimeCreated[@SystemTime >= '{0}' and @SystemTime <= '{1}']]]";
                // The event log compares SystemTime in UTC, so the local range from ParseDateTime
                // is converted and written in round-trip form. On a machine at UTC+2, a 10:00
                // start becomes 08:00 with a trailing Z. Both ends are inclusive.
                string queryStart4660 = string.Format(query4660,
                    startTime.ToUniversalTime().ToString("o"),
                    endTime.ToUniversalTime().ToString("o"));

                EventLogQuery eventQuery4660 = new EventLogQuery(logSource,
                    useEvtxFile ? PathType.FilePath : PathType.LogName,
                    queryStart4660);

                List<DateTime> eventList4660 = new List<DateTime>();
                using (var reader = new EventLogReader(eventQuery4660))
                {
                    EventRecord rec;
                    // The using disposes each record right after it is read, so handles do not
                    // build up across a large log.
                    while ((rec = reader.ReadEvent()) != null)
                    using (rec)
                    {
                        // Cancellation is checked once per record, so a cancel takes effect at the
                        // next event read.
                        token.ThrowIfCancellationRequested();
                        if (rec.TimeCreated.HasValue)
                            eventList4660.Add(rec.TimeCreated.Value.ToUniversalTime());
                    }
                }
                // IsTimeNear uses a binary search, which needs this list in ascending order.
                eventList4660.Sort();

                string query4663 =
                    "*[System[(EventID=4663) and TimeCreated[@SystemTime >= '{0}' and @SystemTime <= '{1}']]]";
                string queryStart4663 = string.Format(query4663,
                    startTime.ToUniversalTime().ToString("o"),
                    endTime.ToUniversalTime().ToString("o"));

                EventLogQuery eventQuery4663 = new EventLogQuery(logSource,
                    useEvtxFile ? PathType.FilePath : PathType.LogName,
                    queryStart4663);

                HashSet<string> processed4663Set = new HashSet<string>();
                HashSet<string> distinctUsers = new HashSet<string>();

                using (var reader2 = new EventLogReader(eventQuery4663))
                {
                    EventRecord rec2;
                    while ((rec2 = reader2.ReadEvent()) != null)
                    using (rec2)
                    {
                        // This check sits before the try, so its OperationCanceledException leaves
                        // the method instead of being swallowed by the catch below.
                        token.ThrowIfCancellationRequested();
                        try
                        {
                            var properties = rec2.Properties;
                            // The mask is read from property 9 and accepted in hex or decimal text
                            // form. 0x10000 and 65536 are the same DELETE access right, and events
                            // with any other mask are skipped.
                            string accessMask =
                                (properties.Count > 9 ? properties[9]?.Value?.ToString() : "") ?? "";
                            if (accessMask != "0x10000" && accessMask != "65536")
                                continue;

                            DateTime? evt4663Time = rec2.TimeCreated?.ToUniversalTime();
                            if (evt4663Time == null)
                                continue;

                            // Example: a 4663 event at 10:00:00.4 and a 4660 event at 10:00:01.2
                            // are 0.8 s apart, which is within one second, so the access counts as
                            // a deletion.
                            if (!IsTimeNear(eventList4660, evt4663Time.Value, TimeSpan.FromSeconds(1)))
                                continue;

                            // The user is read from property 1 and the object path from property
                            // 6. A missing or null property becomes an empty string, so the
                            // filters below never see null.
                            var user = properties.Count > 1 ? properties[1]?.Value?.ToString() ?? "" : "";
                            var objectName = properties.Count > 6 ? properties[6]?.Value?.ToString() ?? "" : "";

                            // Each filter is a lowercase substring test and is skipped when its
                            // text is empty. Both the path filter and the file-name filter are
                            // tested against the full object path.
                            if (!string.IsNullOrEmpty(userFilter) &&
                                !user.ToLower().Contains(userFilter))
                                continue;

                            if (!string.IsNullOrEmpty(pathFilter) &&
                                !objectName.ToLower().Contains(pathFilter))
                                continue;

                            if (!string.IsNullOrEmpty(fileNameFilter) &&
                                !objectName.ToLower().Contains(fileNameFilter))
                                continue;

                            // The time is kept to whole seconds, so two events with the same user,
                            // object and mask in the same second produce the same key and only the
                            // first is stored.
                            string timeString = rec2.TimeCreated?.ToString("yyyy-MM-dd HH:mm:ss") ?? "";

                            string uniqueKey = $"{timeString}|{user}|{objectName}|{accessMask}";
                            // HashSet.Add returns false for a key already seen, so a repeat is
                            // skipped. The set lives only for this call.
                            if (!processed4663Set.Add(uniqueKey))
                                continue;

                            distinctUsers.Add(user);

                            // A new command is built for each kept event and runs outside any
                            // transaction.
                            using (var cmdInsertLog = new SQLiteCommand(
                                "INSERT INTO logs (TimeCreated, UserName, ObjectName, Action) VALUES (@time, @user, @object, @action);", conn))
                            {
                                cmdInsertLog.Parameters.AddWithValue("@time", timeString);
                                cmdInsertLog.Parameters.AddWithValue("@user", user);
                                cmdInsertLog.Parameters.AddWithValue("@object", objectName);
                                cmdInsertLog.Parameters.AddWithValue("@action", "DELETION");
                                cmdInsertLog.ExecuteNonQuery();
                            }
                        }
                        catch
                        {
                            // continue loop 
                        }
                    }
                }

                // The distinct users go into the Users table in one transaction. INSERT OR IGNORE
                // skips a name already present, and the name is the primary key.
                using (var transaction = conn.BeginTransaction())
                using (var cmdInsertUser = new SQLiteCommand(
                    "INSERT OR IGNORE INTO Users (UserName) VALUES (@userName);",
                    conn,
                    transaction))
                {
                    var userParam = cmdInsertUser.Parameters.Add("@userName", DbType.String);
                    foreach (var user in distinctUsers)
                    {
                        userParam.Value = user;
                        cmdInsertUser.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }

                // The returned rows come only from the logs table, in the order they were
                // inserted.
                using (var adapter = new SQLiteDataAdapter("SELECT * FROM logs", conn))
                {
                    adapter.Fill(dtLogs);
                }
            }
            return dtLogs;
        }

        /// <summary>
        /// Finds moves and renames in one source. The steps match RunFiltering: 4660 times are
        /// collected and sorted, then DELETE-access 4663 events are filtered, de-duplicated and
        /// stored. The only differences are the inverted time test and the Action label
        /// "MOVE/RENAME".
        /// </summary>
        private DataTable RunFilteringMove(
            DateTime startTime,
            DateTime endTime,
            string userFilter,
            string pathFilter,
            string fileNameFilter,
            string dbDiskPath,
            CancellationToken token,
            bool useEvtxFile,
            string evtxFilePath)
        {
            DataTable dtLogs = new DataTable();

            using (var conn = new SQLiteConnection("Data Source=:memory:;Version=3;"))
            {
                conn.Open();

                using (var cmdCreate = new SQLiteCommand(@"
CREATE TABLE logs (
    TimeCreated TEXT,
    UserName TEXT,
    ObjectName TEXT,
    Action TEXT
);", conn))
                {
                    cmdCreate.ExecuteNonQuery();
                }

                using (var cmdCreateUsers = new SQLiteCommand(@"
CREATE TABLE Users (
    UserName TEXT PRIMARY KEY
);", conn))
                {
                    cmdCreateUsers.ExecuteNonQuery();
                }

                string logSource = useEvtxFile ? evtxFilePath : "Security";

                string query4660 =
                    "*[System[(EventID=4660) and TimeCreated[@SystemTime >= '{0}' and @SystemTime <= '{1}']]]";
                string queryStart4660 = string.Format(query4660,
                    startTime.ToUniversalTime().ToString("o"),
                    endTime.ToUniversalTime().ToString("o"));

                EventLogQuery eventQuery4660 = new EventLogQuery(
                    logSource,
                    useEvtxFile ? PathType.FilePath : PathType.LogName,
                    queryStart4660
                );

                List<DateTime> eventList4660 = new List<DateTime>();
                using (var reader = new EventLogReader(eventQuery4660))
                {
                    EventRecord rec;
                    while ((rec = reader.ReadEvent()) != null)
                    using (rec)
                    {
                        token.ThrowIfCancellationRequested();
                        if (rec.TimeCreated.HasValue)
                            eventList4660.Add(rec.TimeCreated.Value.ToUniversalTime());
                    }
                }
                eventList4660.Sort();

                string query4663 =
                    "*[System[(EventID=4663) and TimeCreated[@SystemTime >= '{0}' and @SystemTime <= '{1}']]]";
                string queryStart4663 = string.Format(query4663,
                    startTime.ToUniversalTime().ToString("o"),
                    endTime.ToUniversalTime().ToString("o"));

                EventLogQuery eventQuery4663 = new EventLogQuery(
                    logSource,
                    useEvtxFile ? PathType.FilePath : PathType.LogName,
                    queryStart4663
                );

                HashSet<string> processed4663Set = new HashSet<string>();
                HashSet<string> distinctUsers = new HashSet<string>();

                using (var reader2 = new EventLogReader(eventQuery4663))
                {
                    EventRecord rec2;
                    while ((rec2 = reader2.ReadEvent()) != null)
                    using (rec2)
                    {
                        token.ThrowIfCancellationRequested();
                        try
                        {
                            var properties = rec2.Properties;
                            string accessMask = (properties.Count > 9 ? properties[9]?.Value?.ToString() : "") ?? "";
                            if (accessMask != "0x10000" && accessMask != "65536")
                                continue;

                            DateTime? evt4663Time = rec2.TimeCreated?.ToUniversalTime();
                            if (evt4663Time == null)
                                continue;

                            // The opposite of the deletion test: a DELETE-access 4663 event with
                            // no 4660 event within one second is kept. Example: 4663 at 10:00:00
                            // with the nearest 4660 at 10:00:03 is kept; with a 4660 at 10:00:00.5
                            // it is skipped.
                            if (IsTimeNear(eventList4660, evt4663Time.Value, TimeSpan.FromSeconds(1)))
                                continue;

                            var user = properties.Count > 1 ? properties[1]?.Value?.ToString() ?? "" : "";
                            var objectName = properties.Count > 6 ? properties[6]?.Value?.ToString() ?? "" : "";

                            if (!string.IsNullOrEmpty(userFilter) &&
                                !user.ToLower().Contains(userFilter))
                                continue;

                            if (!string.IsNullOrEmpty(pathFilter) &&
                                !objectName.ToLower().Contains(pathFilter))
                                continue;

                            if (!string.IsNullOrEmpty(fileNameFilter) &&
                                !objectName.ToLower().Contains(fileNameFilter))
                                continue;

                            string timeString = rec2.TimeCreated?.ToString("yyyy-MM-dd HH:mm:ss") ?? "";

                            string uniqueKey = $"{timeString}|{user}|{objectName}|{accessMask}";
                            if (!processed4663Set.Add(uniqueKey))
                                continue;

                            distinctUsers.Add(user);

                            using (var cmdInsertLog = new SQLiteCommand(
                                "INSERT INTO logs (TimeCreated, UserName, ObjectName, Action) VALUES (@time, @user, @object, @action);", conn))
                            {
                                cmdInsertLog.Parameters.AddWithValue("@time", timeString);
                                cmdInsertLog.Parameters.AddWithValue("@user", user);
                                cmdInsertLog.Parameters.AddWithValue("@object", objectName);
                                cmdInsertLog.Parameters.AddWithValue("@action", "MOVE/RENAME");
                                cmdInsertLog.ExecuteNonQuery();
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                using (var transaction = conn.BeginTransaction())
                using (var cmdInsertUser = new SQLiteCommand(
                    "INSERT OR IGNORE INTO Users (UserName) VALUES (@userName);",
                    conn,
                    transaction))
                {
                    var userParam = cmdInsertUser.Parameters.Add("@userName", DbType.String);
                    foreach (var user in distinctUsers)
                    {
                        userParam.Value = user;
                        cmdInsertUser.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
                using (var adapter = new SQLiteDataAdapter("SELECT * FROM logs", conn))
                {
                    adapter.Fill(dtLogs);
                }
            }
            return dtLogs;
        }

        /// <summary>
        /// Appends the rows of a table to the logs table of the given SQLite file. The table must
        /// have columns named TimeCreated, UserName, ObjectName and Action, unless it has no rows
        /// at all. A merged table with no columns writes nothing, because the loop never runs.
        /// </summary>
        private void SaveDataTableToDisk(DataTable table, string dbFilePath)
        {
            // Existence is checked before opening, because opening the connection creates an empty
            // file. The logs table is created only when the file was new.
            bool dbExists = File.Exists(dbFilePath);
            using (var conn = new SQLiteConnection($"Data Source={dbFilePath};Version=3;"))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(conn))
                {
                    if (!dbExists)
                    {
                        cmd.CommandText = @"
                    CREATE TABLE IF NOT EXISTS logs (
                        TimeCreated TEXT,
                        UserName TEXT,
                        ObjectName TEXT,
                        Action TEXT
                    );";
                        cmd.ExecuteNonQuery();
                    }
                }

                // One transaction with one command whose four parameters are reused for every row.
                // All rows are committed together, and an exception before Commit rolls the whole
                // batch back.
                using (var transaction = conn.BeginTransaction())
                using (var insertCmd = new SQLiteCommand(
                    "INSERT INTO logs (TimeCreated, UserName, ObjectName, Action) " +
                    "VALUES (@time, @user, @object, @action);", conn, transaction))
                {
                    var timeParam = insertCmd.Parameters.Add("@time", System.Data.DbType.String);
                    var userParam = insertCmd.Parameters.Add("@user", System.Data.DbType.String);
                    var objectParam = insertCmd.Parameters.Add("@object", System.Data.DbType.String);
                    var actionParam = insertCmd.Parameters.Add("@action", System.Data.DbType.String);

                    foreach (DataRow row in table.Rows)
                    {
                        timeParam.Value = row["TimeCreated"];
                        userParam.Value = row["UserName"];
                        objectParam.Value = row["ObjectName"];
                        actionParam.Value = row["Action"];
                        insertCmd.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Binary search over ascending times for any entry within the tolerance of the target. A
        /// time earlier than the target by more than the tolerance sends the search right, and a
        /// later one sends it left. Example: [10:00:00, 10:00:05] with target 10:00:04.5 checks
        /// 10:00:00 (-4.5 s, go right), then 10:00:05 (+0.5 s), and returns true. An empty list
        /// gives right = -1 and returns false at once.
        /// </summary>
        private bool IsTimeNear(List<DateTime> sortedTimes, DateTime target, TimeSpan tolerance)
        {
            int left = 0;
            int right = sortedTimes.Count - 1;

            while (left <= right)
            {
                // Computing mid from the span rather than as (left + right) / 2 keeps the sum from
                // overflowing int.
                int mid = left + (right - left) / 2;
                TimeSpan diff = sortedTimes[mid] - target;

                if (Math.Abs(diff.TotalSeconds) <= tolerance.TotalSeconds)
                    return true;

                if (diff < TimeSpan.Zero)
                {
                    left = mid + 1;
                }
                else
                {
                    right = mid - 1;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps a three-letter English month to 1..12 after trimming and lowering, so " JAN " gives
        /// 1. Empty text or any other text throws ArgumentException, which btnFilter_Click shows in
        /// its general error box.
        /// </summary>
        private int GetMonthFromAbbreviation(string monthAbbr)
        {
            if (string.IsNullOrWhiteSpace(monthAbbr))
                throw new ArgumentException("Month field should be filled.");

            switch (monthAbbr.Trim().ToLower())
            {
                case "jan": return 1;
                case "feb": return 2;
                case "mar": return 3;
                case "apr": return 4;
                case "may": return 5;
                case "jun": return 6;
                case "jul": return 7;
                case "aug": return 8;
                case "sep": return 9;
                case "oct": return 10;
                case "nov": return 11;
                case "dec": return 12;
                default:
                    throw new ArgumentException("Invalid Month Shortening: " + monthAbbr);
            }
        }

        /// <summary>
        /// Builds a local time with seconds set to zero. Each numeric field must parse as an int,
        /// and the DateTime constructor then checks the ranges. An impossible combination such as
        /// day 31 with "Feb" throws inside the constructor and is reported as "Invalid date
        /// combination".
        /// </summary>
        private DateTime ParseDateTime(string day, string monthAbbr, string year, string hour, string minute)
        {
            if (!int.TryParse(day, out int d))
                throw new ArgumentException("Invalid day value.");

            if (!int.TryParse(year, out int y))
                throw new ArgumentException("Invalid year value.");

            if (!int.TryParse(hour, out int h))
                throw new ArgumentException("Invalid hour value.");

            if (!int.TryParse(minute, out int min))
                throw new ArgumentException("Invalid minute value.");

            int monthNumber = GetMonthFromAbbreviation(monthAbbr);

            try
            {
                return new DateTime(y, monthNumber, d, h, min, 0);
            }
            catch
            {
                throw new ArgumentException("Invalid date combination");
            }
        }

        /// <summary>
        /// Empties the logs table of an existing file but keeps the table itself, so
        /// SaveDataTableToDisk can append to it without creating it again. A missing file is left
        /// as it is.
        /// </summary>
        private void ClearLogsTable(string dbFilePath)
        {
            if (!File.Exists(dbFilePath))
                return;

            using (var conn = new SQLiteConnection($"Data Source={dbFilePath};Version=3;"))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand("DELETE FROM logs;", conn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Only requests cancellation. The running scan stops at its next event-log record, and
        /// btnFilter_Click's finally block then restores the buttons.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            btnCancel.Enabled = false;

            if (_cancellationTokenSource != null && !_cancellationTokenSource.IsCancellationRequested)
            {
                _cancellationTokenSource.Cancel();
            }

            this.lblProgress.Text = "Cancelling...";
        }

        /// <summary>
        /// Writes the grid's current table to a CSV file. The header row lists the bare column
        /// names, and every field is wrapped in quotes with inner quotes doubled: a value He said
        /// "hi" becomes "He said ""hi""". Exports work only when the grid is bound to a DataTable,
        /// which covers both search results and the user-filtered views.
        /// </summary>
        private void btnExportCSV_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                // The suggested name carries the current local time, so exports from different
                // moments get different names.
                saveFileDialog.FileName = $"LogSeeker_Export_{DateTime.Now:yyyyMMdd_HHmmss}.csv";
                saveFileDialog.Title = "Export Results";

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        DataTable dataTable = dataGridViewMain.DataSource as DataTable;
                        if (dataTable == null)
                        {
                            MessageBox.Show("Datatable for exporting could not found.", "Hata",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        using (StreamWriter sw = new StreamWriter(saveFileDialog.FileName))
                        {
                            IEnumerable<string> columnNames = dataTable.Columns.Cast<DataColumn>()
                                .Select(column => column.ColumnName);
                            sw.WriteLine(string.Join(",", columnNames));
                            foreach (DataRow row in dataTable.Rows)
                            {
                                IEnumerable<string> fields = row.ItemArray.Select(field =>
                                    "\"" + field.ToString().Replace("\"", "\"\"") + "\"");
                                sw.WriteLine(string.Join(",", fields));
                            }
                        }
                        MessageBox.Show("CSV has exported successfully.", "Success",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The path is stored, and the open button enabled, only after the writer
                        // has closed without error.
                        _lastExportedCsvPath = saveFileDialog.FileName;
                        btnOpenExportedCSV.Enabled = true;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("An error has occured: " + ex.Message, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Hands the main grid to ResultsViewer and shows it as a modal dialog. Any exception is
        /// reported as there being no filtered log to view.
        /// </summary>
        private void btnViewResults_Click(object sender, EventArgs e)
        {
            try
            {
                ResultsViewer viewer = new ResultsViewer(this.dataGridViewMain);
                viewer.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: There is no filtered log to view.\n\n" + ex.Message, "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the last export in Notepad. The stored path is checked again, so a file deleted
        /// since the export gives the warning instead.
        /// </summary>
        private void btnOpenExportedCSV_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_lastExportedCsvPath) || !File.Exists(_lastExportedCsvPath))
            {
                MessageBox.Show("Firstly, you should export a CSV file.",
                                "CSV Could Not Found...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                System.Diagnostics.Process.Start("notepad.exe", _lastExportedCsvPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not open CSV file: " + ex.Message, "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The menu items below reuse the button handlers, so the menu and the buttons behave the
        /// same.
        /// </summary>
        private void openLogFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnChoose_Click(sender, e);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void viewResultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnViewResults_Click(sender, e);
        }

        private void openCSVFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnOpenExportedCSV_Click(sender, e);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AboutForm infoForm = new AboutForm();
                infoForm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message, "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtEvtxFilePath_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the two source options exclusive: checking archives clears and locks the
        /// single-file option. Clearing it fires chkOptionalLogFile_CheckedChanged, which disables
        /// the path box and the browse button again.
        /// </summary>
        private void chkIncludeArchiveLogs_CheckedChanged(object sender, EventArgs e)
        {
            if (chkIncludeArchiveLogs.Checked)
            {
                chkOptionalLogFile.Checked = false;
                chkOptionalLogFile.Enabled = false;
            }
            else
            {
                chkOptionalLogFile.Enabled = true;
            }
        }

        /// <summary>
        /// The parity of the change count decides whether the evtx path box and the browse button
        /// are usable. Starting unchecked, the first change gives count 1, which is odd, so they
        /// are enabled; the second gives 2, so they are disabled. Checking this box also clears and
        /// locks the archive option.
        /// </summary>
        private void chkOptionalLogFile_CheckedChanged(object sender, EventArgs e)
        {
            optionalLogFileChangeCount++;

            if (optionalLogFileChangeCount % 2 == 0)
            {
                btnBrowseLogFile.Enabled = false;
                txtEvtxFilePath.Enabled = false;
            }
            else
            {
                btnBrowseLogFile.Enabled = true;
                txtEvtxFilePath.Enabled = true;
            }

            if (chkOptionalLogFile.Checked)
            {
                chkIncludeArchiveLogs.Checked = false;
                chkIncludeArchiveLogs.Enabled = false;
            }
            else
            {
                chkIncludeArchiveLogs.Enabled = true;
                this.Refresh();
            }
        }

        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void txtLogPath_TextChanged(object sender, EventArgs e)
        {

        }

        private void cmbEventID_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void dataGridViewMain_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void information1_Click(object sender, EventArgs e)
        {

        }

        private void btnInformation_Click(object sender, EventArgs e)
        {
            AboutForm info = new AboutForm();
            info.ShowDialog();
        }

        /// <summary>
        /// Disposes the designer component container, then lets the base form release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every designer control, sets its position, size, anchoring and Metro styling,
        /// wires the event handlers and adds the controls to the form. The grid and the picture box
        /// are bracketed by BeginInit and EndInit, and layout stays suspended until all controls
        /// are added.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            this.txtLogPath = new MetroTextBox();
            this.btnChoose = new MetroButton();
            this.lblUserName = new MetroLabel();
            this.txtUserName = new MetroTextBox();
            this.lblFileName = new MetroLabel();
            this.txtFileName = new MetroTextBox();
            this.lblStartingTime = new MetroLabel();
            this.cmbStartDay = new MetroComboBox();
            this.cmbStartMonth = new MetroComboBox();
            this.cmbStartYear = new MetroComboBox();
            this.cmbEventID = new MetroComboBox();
            this.lblStartHour = new MetroLabel();
            this.cmbStartHour = new MetroComboBox();
            this.cmbStartMinute = new MetroComboBox();
            this.lblEndingTime = new MetroLabel();
            this.cmbEndDay = new MetroComboBox();
            this.cmbEndMonth = new MetroComboBox();
            this.cmbEndYear = new MetroComboBox();
            this.lblEndHour = new MetroLabel();
            this.cmbEndHour = new MetroComboBox();
            this.cmbEndMinute = new MetroComboBox();
            this.btnFilter = new MetroButton();
            this.dataGridViewMain = new MetroGrid();
            this.progressBar1 = new ProgressBar();
            this.lblProgress = new MetroLabel();
            this.btnCancel = new MetroButton();
            this.btnExportCSV = new MetroButton();
            this.btnOpenExportedCSV = new MetroButton();
            this.btnViewResults = new MetroButton();
            this.chkIncludeArchiveLogs = new MetroCheckBox();
            this.btnBrowseLogFile = new MetroButton();
            this.txtEvtxFilePath = new MetroTextBox();
            this.chkOptionalLogFile = new MetroCheckBox();
            this.information1 = new MetroTextBox();
            this.pictureBox1 = new PictureBox();
            this.btnInformation = new MetroButton();
            ((ISupportInitialize)(this.dataGridViewMain)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // txtLogPath
            this.txtLogPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtLogPath.CustomButton.Image = null;
            this.txtLogPath.CustomButton.Location = new Point(1036, 1);
            this.txtLogPath.CustomButton.Name = "";
            this.txtLogPath.CustomButton.Size = new Size(23, 23);
            this.txtLogPath.CustomButton.Style = MetroColorStyle.Blue;
            this.txtLogPath.CustomButton.TabIndex = 1;
            this.txtLogPath.CustomButton.Theme = MetroThemeStyle.Light;
            this.txtLogPath.CustomButton.UseSelectable = true;
            this.txtLogPath.CustomButton.Visible = false;
            this.txtLogPath.FontSize = MetroTextBoxSize.Medium;
            this.txtLogPath.Lines = new string[] { "C:\\Users\\You\\Desktop\\Folder" };
            this.txtLogPath.Location = new Point(20, 78);
            this.txtLogPath.MaxLength = 32767;
            this.txtLogPath.Name = "txtLogPath";
            this.txtLogPath.PasswordChar = '\0';
            this.txtLogPath.ScrollBars = ScrollBars.None;
            this.txtLogPath.SelectedText = "";
            this.txtLogPath.SelectionLength = 0;
            this.txtLogPath.SelectionStart = 0;
            this.txtLogPath.ShortcutsEnabled = true;
            this.txtLogPath.Size = new Size(1060, 25);
            this.txtLogPath.Style = MetroColorStyle.Blue;
            this.txtLogPath.TabIndex = 1;
            this.txtLogPath.Text = "C:\\Users\\You\\Desktop\\Folder";
            this.txtLogPath.Theme = MetroThemeStyle.Light;
            this.txtLogPath.UseSelectable = true;
            this.txtLogPath.WaterMarkColor = Color.FromArgb(109, 109, 109);
            this.txtLogPath.WaterMarkFont = new Font("Segoe UI", 12F, FontStyle.Italic, GraphicsUnit.Pixel);
            this.txtLogPath.TextChanged += new EventHandler(this.txtLogPath_TextChanged);
            // btnChoose
            this.btnChoose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnChoose.BackColor = Color.FromArgb(0, 174, 219);
            this.btnChoose.FontWeight = MetroButtonWeight.Regular;
            this.btnChoose.ForeColor = Color.White;
            this.btnChoose.Highlight = true;
            this.btnChoose.Location = new Point(1091, 79);
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.Size = new Size(130, 24);
            this.btnChoose.Style = MetroColorStyle.Blue;
            this.btnChoose.TabIndex = 2;
            this.btnChoose.Text = "📁 Choose Path";
            this.btnChoose.Theme = MetroThemeStyle.Light;
            this.btnChoose.UseCustomBackColor = true;
            this.btnChoose.UseCustomForeColor = true;
            this.btnChoose.UseSelectable = true;
            this.btnChoose.Click += new EventHandler(this.btnChoose_Click);
            // lblUserName
            this.lblUserName.AutoSize = true;
            this.lblUserName.ForeColor = Color.FromArgb(0, 120, 215);
            this.lblUserName.Location = new Point(20, 110);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new Size(83, 20);
            this.lblUserName.Style = MetroColorStyle.Blue;
            this.lblUserName.TabIndex = 3;
            this.lblUserName.Text = "User Name:";
            this.lblUserName.Theme = MetroThemeStyle.Light;
            // txtUserName
            this.txtUserName.CustomButton.Image = null;
            this.txtUserName.CustomButton.Location = new Point(190, 1);
            this.txtUserName.CustomButton.Name = "";
            this.txtUserName.CustomButton.Size = new Size(23, 23);
            this.txtUserName.CustomButton.Style = MetroColorStyle.Blue;
            this.txtUserName.CustomButton.TabIndex = 1;
            this.txtUserName.CustomButton.Theme = MetroThemeStyle.Light;
            this.txtUserName.CustomButton.UseSelectable = true;
            this.txtUserName.CustomButton.Visible = false;
            this.txtUserName.FontSize = MetroTextBoxSize.Medium;
            this.txtUserName.Lines = new string[0];
            this.txtUserName.Location = new Point(20, 133);
            this.txtUserName.MaxLength = 32767;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.PasswordChar = '\0';
            this.txtUserName.ScrollBars = ScrollBars.None;
            this.txtUserName.SelectedText = "";
            this.txtUserName.SelectionLength = 0;
            this.txtUserName.SelectionStart = 0;
            this.txtUserName.ShortcutsEnabled = true;
            this.txtUserName.Size = new Size(214, 25);
            this.txtUserName.Style = MetroColorStyle.Blue;
            this.txtUserName.TabIndex = 4;
            this.txtUserName.Theme = MetroThemeStyle.Light;
            this.txtUserName.UseSelectable = true;
            this.txtUserName.WaterMarkColor = Color.FromArgb(109, 109, 109);
            this.txtUserName.WaterMarkFont = new Font("Segoe UI", 12F, FontStyle.Italic, GraphicsUnit.Pixel);
            // lblFileName
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new Point(240, 110);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new Size(75, 20);
            this.lblFileName.Style = MetroColorStyle.Blue;
            this.lblFileName.TabIndex = 5;
            this.lblFileName.Text = "File Name:";
            this.lblFileName.Theme = MetroThemeStyle.Light;
            // txtFileName
            this.txtFileName.CustomButton.Image = null;
            this.txtFileName.CustomButton.Location = new Point(179, 1);
            this.txtFileName.CustomButton.Name = "";
            this.txtFileName.CustomButton.Size = new Size(23, 23);
            this.txtFileName.CustomButton.Style = MetroColorStyle.Blue;
            this.txtFileName.CustomButton.TabIndex = 1;
            this.txtFileName.CustomButton.Theme = MetroThemeStyle.Light;
            this.txtFileName.CustomButton.UseSelectable = true;
            this.txtFileName.CustomButton.Visible = false;
            this.txtFileName.FontSize = MetroTextBoxSize.Medium;
            this.txtFileName.Lines = new string[0];
            this.txtFileName.Location = new Point(240, 133);
            this.txtFileName.MaxLength = 32767;
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.PasswordChar = '\0';
            this.txtFileName.ScrollBars = ScrollBars.None;
            this.txtFileName.SelectedText = "";
            this.txtFileName.SelectionLength = 0;
            this.txtFileName.SelectionStart = 0;
            this.txtFileName.ShortcutsEnabled = true;
            this.txtFileName.Size = new Size(203, 25);
            this.txtFileName.Style = MetroColorStyle.Blue;
            this.txtFileName.TabIndex = 6;
            this.txtFileName.Theme = MetroThemeStyle.Light;
            this.txtFileName.UseSelectable = true;
            this.txtFileName.WaterMarkColor = Color.FromArgb(109, 109, 109);
            this.txtFileName.WaterMarkFont = new Font("Segoe UI", 12F, FontStyle.Italic, GraphicsUnit.Pixel);
            // lblStartingTime
            this.lblStartingTime.AutoSize = true;
            this.lblStartingTime.Location = new Point(23, 178);
            this.lblStartingTime.Name = "lblStartingTime";
            this.lblStartingTime.Size = new Size(91, 20);
            this.lblStartingTime.Style = MetroColorStyle.Blue;
            this.lblStartingTime.TabIndex = 7;
            this.lblStartingTime.Text = "Starting Time";
            this.lblStartingTime.Theme = MetroThemeStyle.Light;
            // cmbStartDay
            this.cmbStartDay.FontSize = MetroComboBoxSize.Small;
            this.cmbStartDay.FormattingEnabled = true;
            this.cmbStartDay.ItemHeight = 21;
            this.cmbStartDay.Location = new Point(20, 201);
            this.cmbStartDay.Name = "cmbStartDay";
            this.cmbStartDay.Size = new Size(63, 27);
            this.cmbStartDay.TabIndex = 8;
            this.cmbStartDay.UseSelectable = true;
            // cmbStartMonth
            this.cmbStartMonth.FontSize = MetroComboBoxSize.Small;
            this.cmbStartMonth.FormattingEnabled = true;
            this.cmbStartMonth.ItemHeight = 21;
            this.cmbStartMonth.Location = new Point(93, 201);
            this.cmbStartMonth.Name = "cmbStartMonth";
            this.cmbStartMonth.Size = new Size(80, 27);
            this.cmbStartMonth.TabIndex = 9;
            this.cmbStartMonth.UseSelectable = true;
            // cmbStartYear
            this.cmbStartYear.FontSize = MetroComboBoxSize.Small;
            this.cmbStartYear.FormattingEnabled = true;
            this.cmbStartYear.ItemHeight = 21;
            this.cmbStartYear.Location = new Point(183, 201);
            this.cmbStartYear.Name = "cmbStartYear";
            this.cmbStartYear.Size = new Size(80, 27);
            this.cmbStartYear.TabIndex = 10;
            this.cmbStartYear.UseSelectable = true;
            // cmbEventID
            this.cmbEventID.FontSize = MetroComboBoxSize.Small;
            this.cmbEventID.FormattingEnabled = true;
            this.cmbEventID.ItemHeight = 21;
            this.cmbEventID.Location = new Point(269, 201);
            this.cmbEventID.Name = "cmbEventID";
            this.cmbEventID.Size = new Size(174, 27);
            this.cmbEventID.TabIndex = 11;
            this.cmbEventID.UseSelectable = true;
            this.cmbEventID.SelectedIndexChanged += new EventHandler(this.cmbEventID_SelectedIndexChanged);
            // lblStartHour
            this.lblStartHour.FontSize = MetroLabelSize.Small;
            this.lblStartHour.Location = new Point(20, 234);
            this.lblStartHour.Name = "lblStartHour";
            this.lblStartHour.Size = new Size(43, 27);
            this.lblStartHour.Style = MetroColorStyle.Blue;
            this.lblStartHour.TabIndex = 12;
            this.lblStartHour.Text = "Hour:";
            this.lblStartHour.TextAlign = ContentAlignment.MiddleCenter;
            this.lblStartHour.Theme = MetroThemeStyle.Light;
            // cmbStartHour
            this.cmbStartHour.FontSize = MetroComboBoxSize.Small;
            this.cmbStartHour.FormattingEnabled = true;
            this.cmbStartHour.ItemHeight = 21;
            this.cmbStartHour.Location = new Point(63, 234);
            this.cmbStartHour.Name = "cmbStartHour";
            this.cmbStartHour.Size = new Size(50, 27);
            this.cmbStartHour.TabIndex = 13;
            this.cmbStartHour.UseSelectable = true;
            // cmbStartMinute
            this.cmbStartMinute.FontSize = MetroComboBoxSize.Small;
            this.cmbStartMinute.FormattingEnabled = true;
            this.cmbStartMinute.ItemHeight = 21;
            this.cmbStartMinute.Location = new Point(119, 234);
            this.cmbStartMinute.Name = "cmbStartMinute";
            this.cmbStartMinute.Size = new Size(50, 27);
            this.cmbStartMinute.TabIndex = 15;
            this.cmbStartMinute.UseSelectable = true;
            // lblEndingTime
            this.lblEndingTime.AutoSize = true;
            this.lblEndingTime.Location = new Point(23, 273);
            this.lblEndingTime.Name = "lblEndingTime";
            this.lblEndingTime.Size = new Size(87, 20);
            this.lblEndingTime.Style = MetroColorStyle.Blue;
            this.lblEndingTime.TabIndex = 16;
            this.lblEndingTime.Text = "Ending Time";
            this.lblEndingTime.Theme = MetroThemeStyle.Light;
            // cmbEndDay
            this.cmbEndDay.FontSize = MetroComboBoxSize.Small;
            this.cmbEndDay.FormattingEnabled = true;
            this.cmbEndDay.ItemHeight = 21;
            this.cmbEndDay.Location = new Point(20, 296);
            this.cmbEndDay.Name = "cmbEndDay";
            this.cmbEndDay.Size = new Size(63, 27);
            this.cmbEndDay.TabIndex = 17;
            this.cmbEndDay.UseSelectable = true;
            // cmbEndMonth
            this.cmbEndMonth.FontSize = MetroComboBoxSize.Small;
            this.cmbEndMonth.FormattingEnabled = true;
            this.cmbEndMonth.ItemHeight = 21;
            this.cmbEndMonth.Location = new Point(93, 296);
            this.cmbEndMonth.Name = "cmbEndMonth";
            this.cmbEndMonth.Size = new Size(80, 27);
            this.cmbEndMonth.TabIndex = 18;
            this.cmbEndMonth.UseSelectable = true;
            // cmbEndYear
            this.cmbEndYear.FontSize = MetroComboBoxSize.Small;
            this.cmbEndYear.FormattingEnabled = true;
            this.cmbEndYear.ItemHeight = 21;
            this.cmbEndYear.Location = new Point(183, 296);
            this.cmbEndYear.Name = "cmbEndYear";
            this.cmbEndYear.Size = new Size(80, 27);
            this.cmbEndYear.TabIndex = 19;
            this.cmbEndYear.UseSelectable = true;
            // lblEndHour
            this.lblEndHour.FontSize = MetroLabelSize.Small;
            this.lblEndHour.Location = new Point(20, 329);
            this.lblEndHour.Name = "lblEndHour";
            this.lblEndHour.Size = new Size(43, 27);
            this.lblEndHour.Style = MetroColorStyle.Blue;
            this.lblEndHour.TabIndex = 21;
            this.lblEndHour.Text = "Hour:";
            this.lblEndHour.TextAlign = ContentAlignment.MiddleCenter;
            this.lblEndHour.Theme = MetroThemeStyle.Light;
            // cmbEndHour
            this.cmbEndHour.FontSize = MetroComboBoxSize.Small;
            this.cmbEndHour.FormattingEnabled = true;
            this.cmbEndHour.ItemHeight = 21;
            this.cmbEndHour.Location = new Point(63, 329);
            this.cmbEndHour.Name = "cmbEndHour";
            this.cmbEndHour.Size = new Size(50, 27);
            this.cmbEndHour.TabIndex = 22;
            this.cmbEndHour.UseSelectable = true;
            // cmbEndMinute
            this.cmbEndMinute.FontSize = MetroComboBoxSize.Small;
            this.cmbEndMinute.FormattingEnabled = true;
            this.cmbEndMinute.ItemHeight = 21;
            this.cmbEndMinute.Location = new Point(119, 329);
            this.cmbEndMinute.Name = "cmbEndMinute";
            this.cmbEndMinute.Size = new Size(50, 27);
            this.cmbEndMinute.TabIndex = 24;
            this.cmbEndMinute.UseSelectable = true;
            // btnFilter
            this.btnFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btnFilter.BackColor = Color.FromArgb(0, 174, 219);
            this.btnFilter.FontSize = MetroButtonSize.Medium;
            this.btnFilter.ForeColor = Color.White;
            this.btnFilter.Location = new Point(20, 368);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new Size(1204, 40);
            this.btnFilter.Style = MetroColorStyle.Blue;
            this.btnFilter.TabIndex = 38;
            this.btnFilter.Text = "⌕ START FILTERING (This may take a while)";
            this.btnFilter.Theme = MetroThemeStyle.Light;
            this.btnFilter.UseCustomBackColor = true;
            this.btnFilter.UseCustomForeColor = true;
            this.btnFilter.UseSelectable = true;
            this.btnFilter.Click += new EventHandler(this.btnFilter_Click);
            // dataGridViewMain
            this.dataGridViewMain.AllowUserToResizeRows = false;
            this.dataGridViewMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewMain.BackgroundColor = Color.FromArgb(240, 240, 240);
            this.dataGridViewMain.BorderStyle = BorderStyle.None;
            this.dataGridViewMain.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dataGridViewMain.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            columnHeadersStyle.ForeColor = Color.Black;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridViewMain.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dataGridViewMain.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = Color.White;
            defaultCellStyle.Font = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            defaultCellStyle.ForeColor = Color.Black;
            defaultCellStyle.SelectionBackColor = Color.FromArgb(0, 120, 215);
            defaultCellStyle.SelectionForeColor = Color.FromArgb(255, 255, 255);
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dataGridViewMain.DefaultCellStyle = defaultCellStyle;
            this.dataGridViewMain.EnableHeadersVisualStyles = false;
            this.dataGridViewMain.Font = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.dataGridViewMain.GridColor = Color.FromArgb(0, 0, 0);
            this.dataGridViewMain.Location = new Point(20, 447);
            this.dataGridViewMain.Name = "dataGridViewMain";
            this.dataGridViewMain.ReadOnly = true;
            this.dataGridViewMain.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.ForeColor = Color.Black;
            rowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = Color.White;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridViewMain.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dataGridViewMain.RowHeadersVisible = false;
            this.dataGridViewMain.RowHeadersWidth = 51;
            this.dataGridViewMain.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMain.Size = new Size(1204, 285);
            this.dataGridViewMain.TabIndex = 26;
            this.dataGridViewMain.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewMain_CellContentClick);
            // progressBar1
            this.progressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar1.Location = new Point(20, 418);
            this.progressBar1.MarqueeAnimationSpeed = 5;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(894, 20);
            this.progressBar1.TabIndex = 38;
            // lblProgress
            this.lblProgress.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblProgress.FontSize = MetroLabelSize.Small;
            this.lblProgress.FontWeight = MetroLabelWeight.Regular;
            this.lblProgress.Location = new Point(914, 418);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new Size(80, 20);
            this.lblProgress.TabIndex = 28;
            this.lblProgress.Text = "0%";
            this.lblProgress.TextAlign = ContentAlignment.MiddleCenter;
            // btnCancel
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.BackColor = Color.Crimson;
            this.btnCancel.FontWeight = MetroButtonWeight.Regular;
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Location = new Point(994, 415);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(70, 26);
            this.btnCancel.TabIndex = 29;
            this.btnCancel.Text = "✖ Cancel";
            this.btnCancel.UseCustomBackColor = true;
            this.btnCancel.UseCustomForeColor = true;
            this.btnCancel.UseSelectable = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // btnExportCSV
            this.btnExportCSV.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnExportCSV.BackColor = Color.ForestGreen;
            this.btnExportCSV.FontWeight = MetroButtonWeight.Regular;
            this.btnExportCSV.ForeColor = Color.White;
            this.btnExportCSV.Location = new Point(1074, 415);
            this.btnExportCSV.Name = "btnExportCSV";
            this.btnExportCSV.Size = new Size(70, 26);
            this.btnExportCSV.TabIndex = 30;
            this.btnExportCSV.Text = "💾 Export";
            this.btnExportCSV.UseCustomBackColor = true;
            this.btnExportCSV.UseCustomForeColor = true;
            this.btnExportCSV.UseSelectable = true;
            this.btnExportCSV.Click += new EventHandler(this.btnExportCSV_Click);
            // btnOpenExportedCSV
            this.btnOpenExportedCSV.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOpenExportedCSV.BackColor = Color.FromArgb(255, 140, 0);
            this.btnOpenExportedCSV.FontWeight = MetroButtonWeight.Regular;
            this.btnOpenExportedCSV.ForeColor = Color.White;
            this.btnOpenExportedCSV.Location = new Point(1091, 234);
            this.btnOpenExportedCSV.Name = "btnOpenExportedCSV";
            this.btnOpenExportedCSV.Size = new Size(130, 26);
            this.btnOpenExportedCSV.TabIndex = 31;
            this.btnOpenExportedCSV.Text = "📂 Open Exported CSV";
            this.btnOpenExportedCSV.UseCustomBackColor = true;
            this.btnOpenExportedCSV.UseCustomForeColor = true;
            this.btnOpenExportedCSV.UseSelectable = true;
            this.btnOpenExportedCSV.Click += new EventHandler(this.btnOpenExportedCSV_Click);
            // btnViewResults
            this.btnViewResults.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnViewResults.BackColor = Color.FromArgb(0, 174, 219);
            this.btnViewResults.FontWeight = MetroButtonWeight.Regular;
            this.btnViewResults.ForeColor = Color.White;
            this.btnViewResults.Location = new Point(1154, 415);
            this.btnViewResults.Name = "btnViewResults";
            this.btnViewResults.Size = new Size(70, 26);
            this.btnViewResults.TabIndex = 32;
            this.btnViewResults.Text = "👁\uFE0F View";
            this.btnViewResults.UseCustomBackColor = true;
            this.btnViewResults.UseCustomForeColor = true;
            this.btnViewResults.UseSelectable = true;
            this.btnViewResults.Click += new EventHandler(this.btnViewResults_Click);
            // chkIncludeArchiveLogs
            this.chkIncludeArchiveLogs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.chkIncludeArchiveLogs.Location = new Point(466, 130);
            this.chkIncludeArchiveLogs.Name = "chkIncludeArchiveLogs";
            this.chkIncludeArchiveLogs.Size = new Size(483, 29);
            this.chkIncludeArchiveLogs.TabIndex = 33;
            this.chkIncludeArchiveLogs.Text = "Include Security Archive Logs";
            this.chkIncludeArchiveLogs.UseSelectable = true;
            this.chkIncludeArchiveLogs.CheckedChanged += new EventHandler(this.chkIncludeArchiveLogs_CheckedChanged);
            // btnBrowseLogFile
            this.btnBrowseLogFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowseLogFile.BackColor = Color.FromArgb(0, 174, 219);
            this.btnBrowseLogFile.FontWeight = MetroButtonWeight.Regular;
            this.btnBrowseLogFile.ForeColor = Color.White;
            this.btnBrowseLogFile.Location = new Point(1091, 203);
            this.btnBrowseLogFile.Name = "btnBrowseLogFile";
            this.btnBrowseLogFile.Size = new Size(130, 25);
            this.btnBrowseLogFile.TabIndex = 34;
            this.btnBrowseLogFile.Text = "📁 Browse Log File";
            this.btnBrowseLogFile.UseCustomBackColor = true;
            this.btnBrowseLogFile.UseCustomForeColor = true;
            this.btnBrowseLogFile.UseSelectable = true;
            this.btnBrowseLogFile.Click += new EventHandler(this.btnBrowseLogFile_Click);
            // txtEvtxFilePath
            this.txtEvtxFilePath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtEvtxFilePath.CustomButton.Image = null;
            this.txtEvtxFilePath.CustomButton.Location = new Point(590, 1);
            this.txtEvtxFilePath.CustomButton.Name = "";
            this.txtEvtxFilePath.CustomButton.Size = new Size(23, 23);
            this.txtEvtxFilePath.CustomButton.Style = MetroColorStyle.Blue;
            this.txtEvtxFilePath.CustomButton.TabIndex = 1;
            this.txtEvtxFilePath.CustomButton.Theme = MetroThemeStyle.Light;
            this.txtEvtxFilePath.CustomButton.UseSelectable = true;
            this.txtEvtxFilePath.CustomButton.Visible = false;
            this.txtEvtxFilePath.Lines = new string[] { "C:\\Users\\You\\Desktop\\Archive-Security-2025.evtx" };
            this.txtEvtxFilePath.Location = new Point(466, 203);
            this.txtEvtxFilePath.MaxLength = 32767;
            this.txtEvtxFilePath.Name = "txtEvtxFilePath";
            this.txtEvtxFilePath.PasswordChar = '\0';
            this.txtEvtxFilePath.ScrollBars = ScrollBars.None;
            this.txtEvtxFilePath.SelectedText = "";
            this.txtEvtxFilePath.SelectionLength = 0;
            this.txtEvtxFilePath.SelectionStart = 0;
            this.txtEvtxFilePath.ShortcutsEnabled = true;
            this.txtEvtxFilePath.Size = new Size(614, 25);
            this.txtEvtxFilePath.Style = MetroColorStyle.Blue;
            this.txtEvtxFilePath.TabIndex = 35;
            this.txtEvtxFilePath.Text = "C:\\Users\\You\\Desktop\\Archive-Security-2025.evtx";
            this.txtEvtxFilePath.Theme = MetroThemeStyle.Light;
            this.txtEvtxFilePath.UseSelectable = true;
            this.txtEvtxFilePath.WaterMarkColor = Color.FromArgb(109, 109, 109);
            this.txtEvtxFilePath.WaterMarkFont = new Font("Segoe UI", 12F, FontStyle.Italic, GraphicsUnit.Pixel);
            this.txtEvtxFilePath.TextChanged += new EventHandler(this.txtEvtxFilePath_TextChanged);
            // chkOptionalLogFile
            this.chkOptionalLogFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.chkOptionalLogFile.AutoSize = true;
            this.chkOptionalLogFile.Location = new Point(466, 171);
            this.chkOptionalLogFile.Name = "chkOptionalLogFile";
            this.chkOptionalLogFile.Size = new Size(157, 17);
            this.chkOptionalLogFile.TabIndex = 36;
            this.chkOptionalLogFile.Text = "Optional Log File(.evtx)";
            this.chkOptionalLogFile.UseSelectable = true;
            this.chkOptionalLogFile.CheckedChanged += new EventHandler(this.chkOptionalLogFile_CheckedChanged);
            // information1
            this.information1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.information1.CustomButton.Image = null;
            this.information1.CustomButton.Location = new Point(556, 1);
            this.information1.CustomButton.Name = "";
            this.information1.CustomButton.Size = new Size(57, 57);
            this.information1.CustomButton.Style = MetroColorStyle.Blue;
            this.information1.CustomButton.TabIndex = 1;
            this.information1.CustomButton.Theme = MetroThemeStyle.Light;
            this.information1.CustomButton.UseSelectable = true;
            this.information1.CustomButton.Visible = false;
            this.information1.Lines = new string[] { resources.GetString("information1.Lines") };
            this.information1.Location = new Point(466, 234);
            this.information1.MaxLength = 32767;
            this.information1.Multiline = true;
            this.information1.Name = "information1";
            this.information1.PasswordChar = '\0';
            this.information1.ReadOnly = true;
            this.information1.ScrollBars = ScrollBars.None;
            this.information1.SelectedText = "";
            this.information1.SelectionLength = 0;
            this.information1.SelectionStart = 0;
            this.information1.ShortcutsEnabled = true;
            this.information1.Size = new Size(614, 59);
            this.information1.TabIndex = 37;
            this.information1.Text = resources.GetString("information1.Text");
            this.information1.UseCustomBackColor = true;
            this.information1.UseCustomForeColor = true;
            this.information1.UseSelectable = true;
            this.information1.WaterMarkColor = Color.FromArgb(109, 109, 109);
            this.information1.WaterMarkFont = new Font("Segoe UI", 12F, FontStyle.Italic, GraphicsUnit.Pixel);
            this.information1.Click += new EventHandler(this.information1_Click);
            // pictureBox1
            this.pictureBox1.Image = Resources.PngFile;
            this.pictureBox1.Location = new Point(23, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(40, 40);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // btnInformation
            this.btnInformation.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnInformation.BackColor = Color.Gray;
            this.btnInformation.FontWeight = MetroButtonWeight.Regular;
            this.btnInformation.ForeColor = Color.White;
            this.btnInformation.Location = new Point(1091, 267);
            this.btnInformation.Name = "btnInformation";
            this.btnInformation.Size = new Size(130, 26);
            this.btnInformation.TabIndex = 39;
            this.btnInformation.Text = "💡 Information";
            this.btnInformation.UseCustomBackColor = true;
            this.btnInformation.UseCustomForeColor = true;
            this.btnInformation.UseSelectable = true;
            this.btnInformation.Click += new EventHandler(this.btnInformation_Click);
            // Form1
            this.AutoScaleDimensions = new SizeF(8F, 19F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1244, 755);
            this.Controls.Add(this.btnInformation);
            this.Controls.Add(this.btnOpenExportedCSV);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.information1);
            this.Controls.Add(this.chkOptionalLogFile);
            this.Controls.Add(this.txtEvtxFilePath);
            this.Controls.Add(this.btnBrowseLogFile);
            this.Controls.Add(this.chkIncludeArchiveLogs);
            this.Controls.Add(this.btnViewResults);
            this.Controls.Add(this.btnExportCSV);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.dataGridViewMain);
            this.Controls.Add(this.btnFilter);
            this.Controls.Add(this.cmbEndMinute);
            this.Controls.Add(this.cmbEndHour);
            this.Controls.Add(this.lblEndHour);
            this.Controls.Add(this.cmbEndYear);
            this.Controls.Add(this.cmbEndMonth);
            this.Controls.Add(this.cmbEndDay);
            this.Controls.Add(this.lblEndingTime);
            this.Controls.Add(this.cmbStartMinute);
            this.Controls.Add(this.cmbStartHour);
            this.Controls.Add(this.lblStartHour);
            this.Controls.Add(this.cmbEventID);
            this.Controls.Add(this.cmbStartYear);
            this.Controls.Add(this.cmbStartMonth);
            this.Controls.Add(this.cmbStartDay);
            this.Controls.Add(this.lblStartingTime);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.btnChoose);
            this.Controls.Add(this.txtLogPath);
            this.Font = new Font("Segoe UI", 8.25F);
            this.MinimumSize = new Size(1200, 720);
            this.Name = "Form1";
            this.Text = "      LogSeeker";
            this.Load += new EventHandler(this.Form1_Load);
            ((ISupportInitialize)(this.dataGridViewMain)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
