/*
 * Checks that the about and status windows turn a text block from the simulated unit into table
 * rows, and that a reset drops what they hold. A test clears the form's update flag on the UI
 * thread and sends the block under the form's file_id. It then waits for the flag to come back,
 * calls updateGUIFromSettings and reads the table through Rows. The finally blocks reset the form
 * and set changed to true again, because the forms are shared with the other tests of the
 * collection.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace QUALABEX.Tests
{
    /// <summary>
    /// Tests in the Program collection share one ProgramFixture, and xUnit runs them one at a time,
    /// so they do not race on the same forms.
    /// </summary>
    [Collection("Program")]
    public class AboutStatusTests
    {
        readonly ProgramFixture program;
        public AboutStatusTests(ProgramFixture program) { this.program = program; }

        /// <summary>
        /// Joins the lines with CRLF and ends with one more, so Lines("a", "b") gives "a\r\nb\r\n".
        /// </summary>
        static string Lines(params string[] lines) { return string.Join("\r\n", lines) + "\r\n"; }

        /// <summary>The non-empty rows of a form's table as "name|value", read on the UI thread.</summary>
        List<string> Rows(Form form)
        {
            return program.Ui(() =>
            {
                var panel = (TableLayoutPanel)Private.Get(form, "tableLayoutPanel");
                var names = new string[panel.RowCount];
                var values = new string[panel.RowCount];
                foreach (Control c in panel.Controls)
                {
                    TableLayoutPanelCellPosition cell = panel.GetCellPosition(c);
                    // Column 0 holds the name and any other column holds the value; only the value
                    // is trimmed.
                    if (cell.Column == 0) names[cell.Row] = c.Text; else values[cell.Row] = c.Text.Trim();
                }
                var rows = new List<string>();
                for (int r = 0; r < panel.RowCount; r++)
                {
                    // A row is kept when either side has text, so "Web 3" appears with an empty
                    // value.
                    if (names[r].Length + values[r].Length > 0) rows.Add(names[r] + "|" + values[r]);
                }
                return rows;
            });
        }

        [Fact]
        public void AboutBlockFillsTheTableAndGivesTheVersions()
        {
            var about = program.Get<AboutForm>("aboutForm");
            try
            {
                // Cleared first so that the wait below can only end on this block.
                program.Ui(() => about.setUpdateFlag(false));
                // The assertions read the model from the eighth line, the serial from the tenth
                // and OS firmware from the first. ES HF comes from the twelfth line, with the
                // fourteenth as its kHz.
                program.Unit.Send(AboutForm.file_id, Lines("3.2.5", "4.19", "GN-77", "Internal",
                    "Tel 1", "Mail 2", "Web 3", "Dual 200/30", "MB-2", "U-0042", "1.0.9",
                    "1.4.2", "1.4.3", "200", "30", "CH-1", "7.08"));
                Assert.True(ProgramFixture.WaitFor(() => about.getUpdateFlag()));
                Assert.False(about.changed);

                program.Ui(() => about.updateGUIFromSettings(AboutForm.file_id));
                List<string> rows = Rows(about);
                Assert.Contains("Model|Dual 200/30", rows);
                Assert.Contains("Unit S/N|U-0042", rows);
                Assert.Contains("OS Firmware|3.2.5", rows);
                Assert.Contains("ES HF|1.4.2 (200kHz)", rows);
                Assert.Contains("Web 3|", rows);

                string software, es1, es2;
                about.getVersions(out software, out es1, out es2);
                // getVersions gives the first, twelfth and thirteenth lines of the block.
                Assert.Equal(new[] { "3.2.5", "1.4.2", "1.4.3" }, new[] { software, es1, es2 });
            }
            finally
            {
                program.Ui(() => about.resetForm());
                about.changed = true;
            }
        }

        [Fact]
        public void StatusBlockFillsTheDiagnosticsTable()
        {
            var status = program.Get<StatusForm>("statusForm");
            try
            {
                program.Ui(() => status.setUpdateFlag(false));
                program.Unit.Send(StatusForm.file_id,
                    Lines("DIAGNOSTICS", "System voltage: 12.4V", "Battery temp: 31.5°C", "Charge: 87%"));
                Assert.True(ProgramFixture.WaitFor(() => status.getUpdateFlag()));

                program.Ui(() => status.updateGUIFromSettings(StatusForm.file_id));
                // Exactly three rows come out: the DIAGNOSTICS header makes none, and each "name:
                // value" line is split at its colon.
                Assert.Equal(new[] { "System voltage|12.4V", "Battery temp|31.5°C", "Charge|87%" }, Rows(status));
            }
            finally
            {
                program.Ui(() => status.resetForm());
                status.changed = true;
            }
        }

        [Fact]
        public void ResetShowsThePlaceholderUntilABlockArrives()
        {
            var status = program.Get<StatusForm>("statusForm");
            // Fills the settings directly, without a frame from the unit, so no wait is needed.
            program.Ui(() => status.updateSettingsFromFile(StatusForm.file_id, Lines("x", "Charge: 50%")));
            program.Ui(() => status.updateGUIFromSettings(StatusForm.file_id));
            program.Ui(() => status.resetForm());
            Assert.Equal(new[] { "Status|Not Updated" }, Rows(status));
            // Showing again after the reset still gives the placeholder, so the reset dropped the
            // parsed block and not only the rows.
            program.Ui(() => status.updateGUIFromSettings(StatusForm.file_id));
            Assert.Equal(new[] { "Status|Not Updated" }, Rows(status));
            Assert.False(status.getUpdateFlag());
        }
    }
}
