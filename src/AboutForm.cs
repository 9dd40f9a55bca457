/*
 * Builds the information window: a title label over a read-only, scrolling box of usage notes that
 * resizes with the window.
 */
using System.Drawing;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace LogFinder
{
    public class AboutForm : MetroForm
    {
        private MetroLabel lblTitle;
        private MetroTextBox txtAbout;

        public AboutForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new MetroLabel();
            this.txtAbout = new MetroTextBox();
            this.SuspendLayout();
            // lblTitle
            this.lblTitle.AutoSize = true;
            this.lblTitle.FontWeight = MetroLabelWeight.Regular;
            this.lblTitle.Location = new Point(20, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "LogSeeker";
            // txtAbout
            this.txtAbout.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtAbout.Lines = new string[] {
                "LogSeeker searches the Windows Security event log for files that were deleted (events 4663 with delete access and 4660)",
                "or moved or renamed (events 4663 with delete access and no 4660). Windows writes them only when file system auditing is on.",
                "",
                "Choose Path: only files under this path are listed.",
                "User Name, File Name: only files of that user, or whose path holds that name.",
                "Starting Time, Ending Time: the time range that is searched.",
                "Deleted Files / Moved or Renamed Files: what is searched for.",
                "Include Security Archive Logs: also reads the archived Security logs (Archive-Security-*.evtx) that hold the time range.",
                "Optional Log File (.evtx): reads the chosen .evtx file (Browse Log File) instead of the Security log.",
                "",
                "START FILTERING runs the search and keeps the results in logs.db; Cancel stops it.",
                "Click the UserName column header to show the rows of one user, or All.",
                "Export saves the results as a CSV file, Open Exported CSV opens it in Notepad, View shows the results in a window of their own." };
            this.txtAbout.Location = new Point(20, 45);
            this.txtAbout.Multiline = true;
            this.txtAbout.Name = "txtAbout";
            this.txtAbout.ReadOnly = true;
            this.txtAbout.ScrollBars = ScrollBars.Vertical;
            this.txtAbout.Size = new Size(760, 290);
            this.txtAbout.TabIndex = 1;
            this.txtAbout.TabStop = false;
            // AboutForm
            this.ClientSize = new Size(800, 355);
            this.Controls.Add(this.txtAbout);
            this.Controls.Add(this.lblTitle);
            this.Name = "AboutForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Information";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
