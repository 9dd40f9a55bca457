/*
 * Shows results in a read-only grid that fills the window and is bound to the same data source as
 * the grid passed in.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace LogFinder
{
    public class ResultsViewer : MetroForm
    {
        private MetroGrid dataGridViewResults;

        public ResultsViewer(DataGridView resultsGrid)
        {
            // Must run first, since it creates the grid assigned below.
            InitializeComponent();
            dataGridViewResults.DataSource = resultsGrid.DataSource;
        }

        private void InitializeComponent()
        {
            this.dataGridViewResults = new MetroGrid();
            ((ISupportInitialize)(this.dataGridViewResults)).BeginInit();
            this.SuspendLayout();
            // dataGridViewResults
            this.dataGridViewResults.AllowUserToAddRows = false;
            this.dataGridViewResults.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewResults.BackgroundColor = Color.FromArgb(240, 240, 240);
            this.dataGridViewResults.Dock = DockStyle.Fill;
            this.dataGridViewResults.Name = "dataGridViewResults";
            this.dataGridViewResults.ReadOnly = true;
            this.dataGridViewResults.RowHeadersVisible = false;
            this.dataGridViewResults.TabIndex = 0;
            // ResultsViewer
            this.ClientSize = new Size(1100, 650);
            this.Controls.Add(this.dataGridViewResults);
            this.Name = "ResultsViewer";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "LogSeeker Results";
            ((ISupportInitialize)(this.dataGridViewResults)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
