/*
 * Builds the form through FormTest and checks its starting state: the sizes of the date and time
 * lists, the default start and end of the range, the default event choice, which controls start
 * disabled, and the total control count.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LogFinder.Tests
{
    public class StartTests : FormTest
    {
        [Fact]
        public void StartsWithFilledListsDefaultRangeAndDeletedFiles()
        {
            Assert.Equal(31, Get<ComboBox>("cmbStartDay").Items.Count);
            Assert.Equal(12, Get<ComboBox>("cmbEndMonth").Items.Count);
            Assert.Equal(11, Get<ComboBox>("cmbStartYear").Items.Count);
            Assert.Equal(24, Get<ComboBox>("cmbEndHour").Items.Count);
            Assert.Equal(60, Get<ComboBox>("cmbStartMinute").Items.Count);

            var now = DateTime.Now;
            var yesterday = now.AddDays(-1);
            // Joins the texts of the five combo boxes for one prefix with spaces, so the result
            // matches the "d MMM yyyy HH mm" layout used in the checks below.
            string Time(string prefix) => string.Join(" ", new[] { "Day", "Month", "Year", "Hour", "Minute" }
                .Select(part => Get<ComboBox>("cmb" + prefix + part).Text));
            // The start should be midnight yesterday; invariant culture gives English month
            // abbreviations whatever the machine's culture is.
            Assert.Equal(yesterday.ToString("d MMM yyyy 00 00", CultureInfo.InvariantCulture), Time("Start"));
            Assert.Contains(Time("End"), new[] { now, now.AddMinutes(-1) } // the form was made a moment ago
                .Select(t => t.ToString("d MMM yyyy HH mm", CultureInfo.InvariantCulture)));
            Assert.Equal("Deleted Files", Get<ComboBox>("cmbEventID").Text);

            Assert.False(Get<Button>("btnExportCSV").Enabled);
            Assert.False(Get<Button>("btnViewResults").Enabled);
            Assert.False(Get<TextBox>("txtEvtxFilePath").Enabled);
            Assert.False(Get<Button>("btnBrowseLogFile").Enabled);
            // Pins the whole layout, so adding or removing any control on the form fails this
            // test.
            Assert.Equal(37, Form.Controls.Count);
        }
    }
}
