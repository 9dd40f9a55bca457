using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LogFinder.Tests
{
    // Each test gets a working folder of its own (logs.db and the Windows log folder are relative
    // to it) and a shown Form1. Modal windows are answered from a timer: a message box is recorded
    // and closed, any other dialog goes to Answer, or is closed when the test set none.
    public abstract class FormTest : IDisposable
    {
        /// <summary>
        /// Under Mono on Linux this path is not rooted, so Path.Combine makes it one folder below
        /// Folder. The stub resolves the same relative name against the current directory.
        /// </summary>
        protected const string LogFolder = @"C:\Windows\System32\winevt\Logs";
        protected readonly string Folder;
        protected readonly Form1 Form;
        protected readonly List<string> Messages = new List<string>();
        protected Action<Form> Answer;
        private readonly System.Windows.Forms.Timer dialogTimer = new System.Windows.Forms.Timer { Interval = 100 };

        protected FormTest()
        {
            // A fresh folder per test keeps logs.db and logs from leaking between tests.
            Folder = Path.Combine(Path.GetTempPath(), "logseeker-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Folder, LogFolder));
            // This is process-wide, which is why test parallelization is off for the assembly.
            Environment.CurrentDirectory = Folder;
            // Work the form posts back lands on this thread and runs when DoEvents pumps.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form = new Form1();
            Form.Show();
            // Lets the form's load and shown handlers finish before controls are touched.
            Application.DoEvents();
            // The path box starts with the designer's sample folder, which would filter every row out.
            Get<TextBox>("txtLogPath").Text = "";
            // Timer ticks are also dispatched inside a dialog's modal loop, so dialogs get
            // answered while ShowDialog blocks.
            dialogTimer.Tick += (s, e) => AnswerDialogs();
            dialogTimer.Start();
        }

        public void Dispose()
        {
            dialogTimer.Dispose();
            Form.Close();
            Form.Dispose();
            Application.DoEvents();
            // The current directory moves out first, so the process is not left inside a deleted
            // folder.
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(Folder, true);
            // Mono's file dialogs would start in this folder, now gone, or on a desktop folder that a test
            // set, and stop on a message box that it does not exist: forget both.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("RemoveClass")
                .Invoke(null, new object[] { "FileDialog" });
        }

        private bool answering;

        private void AnswerDialogs()
        {
            // Answering a dialog can pump messages and tick again; this flag stops re-entry.
            if (answering)
                return;
            answering = true;
            try
            {
                // The list is copied first, since closing dialogs changes OpenForms.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Mono's message box keeps its text in this private field; other dialogs lack
                    // it.
                    var text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        Messages.Add((string)text.GetValue(dialog));
                        dialog.Close();
                        continue;
                    }
                    var answer = Answer ?? (d => d.Close());
                    // An answer serves one dialog only; later ones are just closed.
                    Answer = null;
                    answer(dialog);
                }
            }
            finally
            {
                answering = false;
            }
        }

        protected T Get<T>(string name) where T : Control
        {
            // A name not among the form's direct controls gives null.
            return (T)Form.Controls[name];
        }

        protected DataGridView Grid => Get<DataGridView>("dataGridViewMain");

        protected void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        protected static void WaitUntil(Func<bool> condition, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(condition(), "timed out");
        }

        protected void Filter()
        {
            Click("btnFilter");
            // The filter button is enabled again once the run ends.
            WaitUntil(() => Get<Button>("btnFilter").Enabled);
        }

        // The file dialogs of Mono: the file name goes in the editable combo box, then the accept button.
        protected static void ChooseFile(Form dialog, string path)
        {
            dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            ((Button)dialog.AcceptButton).PerformClick();
        }

        protected List<string[]> GridRows(DataGridView grid = null)
        {
            return (grid ?? Grid).Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray())
                .ToList();
        }

        protected List<string> ObjectNames(DataGridView grid = null)
        {
            // Sorted so that assertions don't depend on grid order.
            return GridRows(grid).Select(r => r[2]).OrderBy(n => n).ToList();
        }

        // An event in Windows' Event XML, as wevtutil qe /f:xml prints it.
        protected static string Event(int id, DateTime time, params string[] data)
        {
            // SystemTime is UTC in round-trip form, as the stub parses it.
            return "<Event xmlns='http://schemas.microsoft.com/win/2004/08/events/event'><System>" +
                   $"<EventID>{id}</EventID><TimeCreated SystemTime='{time.ToUniversalTime():o}'/></System><EventData>" +
                   string.Concat(data.Select(d => $"<Data>{SecurityElement.Escape(d)}</Data>")) + "</EventData></Event>";
        }

        // A 4663 object access with its 4660 (object deleted) when deleted is set.
        protected static string Access(DateTime time, string user, string objectName, bool deleted, string accessMask = "0x10000")
        {
            // ObjectName is Data item 6 and the access mask is item 9; 0x10000 is the delete bit.
            string access = Event(4663, time, "S-1-5-21-1", user, "WORKGROUP", "0x3e7", "Security", "File",
                objectName, "0x1a4", "%%1537", accessMask, "0x1f0", @"C:\Windows\explorer.exe");
            // The 4660 follows its 4663 by 200 ms.
            return deleted ? access + Event(4660, time.AddMilliseconds(200), "S-1-5-21-1", user) : access;
        }

        protected string WriteLog(string name, params string[] events)
        {
            string path = Path.Combine(Folder, LogFolder, name);
            // A single <Events> root holding the events, as the stub reads it.
            File.WriteAllText(path, "<Events>" + string.Concat(events) + "</Events>");
            return path;
        }
    }
}
