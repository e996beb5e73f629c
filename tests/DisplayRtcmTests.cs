/*
 * Checks the display and RTCM settings windows end to end. A block from the simulated unit fills
 * their controls, an edited control turns red along with Apply, and Apply sends a frame whose
 * header, checksum and payload lines are read back. The constructor saves the static
 * ScreenData.loggingState and both forms' private softwareVersion, then clears logging and sets
 * version "3.2.0". Dispose restores these values and resets the forms. When Utility.isReadyToSend
 * is false, it also sends an ack and waits for main.ack. Receive is the common first step of each
 * test.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace QUALABEX.Tests
{
    [Collection("Program")]
    public class DisplayRtcmTests : IDisposable
    {
        readonly ProgramFixture program;
        readonly DisplayForm display;
        readonly RtcmForm rtcm;
        /// <summary>
        /// Kept so that Dispose can put back the static value that the constructor and the logging
        /// test change.
        /// </summary>
        readonly string logging = ScreenData.loggingState;
        readonly string displayVersion, rtcmVersion;

        static string Lines(params string[] lines) { return string.Join("\r\n", lines) + "\r\n"; }

        /// <summary>
        /// Each line gives a value and, in brackets, either its choices or a range as min, max,
        /// step and an optional unit. The tests expect the value before the brackets to be selected
        /// and the choices to become the combo box items.
        /// </summary>
        static readonly string[] DisplayBlock = {
            "DDMM.MM [DD.DD,DDMM.MM,DDMMSS.S]", "ON [ON,OFF]", "10 [1,60,1,min]",
            "KNOTS [KNOTS,KMH,MPH]", "80 [0,100,10,%]", "METRES [METRES,FEET]", "CELSIUS [CELSIUS,FAHRENHEIT]" };

        /// <summary>
        /// Nineteen lines, so a sent frame splits into 20 entries, counting the empty one after the
        /// last CRLF. The two lines without brackets go back as "NONE".
        /// </summary>
        static readonly string[] RtcmBlock = {
            "RADIO [EXTERNAL,RADIO,MARINESTAR,ATLAS]", "RTCM3 [RTCM2,RTCM3]", "EXT/RADIO/LBAND", "V2/V3",
            "19200 [9600,19200,38400]", "MS123456", "1545.9 [1475.42,1675.42,0.0001]", "9600 [4800,9600]",
            "450.5 [403,473,0.1]", "12.5 [12.5,25]", "MODE1 [MODE1,MODE2]", "TS654321", "AUTO [AUTO,MANUAL]",
            "1 [1,2,3]", "AUTO [AUTO,MANUAL]", "1545.5 [1475.42,1675.42,0.0001]", "9600 [4800,9600]",
            "ON [ON,OFF]", "30 [1,120,1]" };

        public DisplayRtcmTests(ProgramFixture program)
        {
            this.program = program;
            display = program.Get<DisplayForm>("displayForm");
            rtcm = program.Get<RtcmForm>("rtcmForm");
            displayVersion = (string)Private.Get(display, "softwareVersion");
            rtcmVersion = (string)Private.Get(rtcm, "softwareVersion");
            ScreenData.loggingState = "";
            program.Ui(() => { display.setVersion("3.2.0"); rtcm.setVersion("3.2.0"); });
        }

        /// <summary>As the link loss leaves them, and the link ready again (the unit acks).</summary>
        public void Dispose()
        {
            ScreenData.loggingState = logging;
            program.Ui(() =>
            {
                display.resetForm(); display.changed = true; display.setVersion(displayVersion);
                rtcm.resetForm(); rtcm.changed = true; rtcm.setVersion(rtcmVersion);
            });
            // When the link is not ready to send, an ack from the simulated unit is sent and
            // main.ack is awaited. The flag is then cleared for the next wait.
            if (!Utility.isReadyToSend())
            {
                var main = program.Get<MAIN>("mainParentForm");
                program.Unit.Send(Utility.Ack, "");
                ProgramFixture.WaitFor(() => main.ack);
                main.ack = false;
            }
            // Drops any frames left in the queue so that the next test's Next cannot read them.
            program.Unit.Clear();
        }

        T Control<T>(Form form, string name) { return (T)Private.Get(form, name); }

        /// <summary>
        /// The block asked for (invalidateUpdate), received through the program's path and shown
        /// as timerTick_Tick shows it once updataDataToRegisters has cleared changed.
        /// </summary>
        void Receive(Form form, int fileId, byte newId, string[] block)
        {
            // invalidateUpdate takes the form's file_id, while the block is sent under newId: 227
            // for display and 130 for RTCM in these tests.
            program.Ui(() => program.Parent.invalidateUpdate(fileId));
            program.Unit.Send(newId, Lines(block));
            Func<bool> got = form == display ? (Func<bool>)(() => display.getUpdateFlag() && !display.changed)
                                             : () => rtcm.getUpdateFlag() && !rtcm.changed;
            Assert.True(ProgramFixture.WaitFor(got));
            bool shown = program.Ui(() => form == display ? display.updateGUIFromSettings(newId) : rtcm.updateGUIFromSettings(newId));
            Assert.True(shown);
        }

        void Click(Form form, string button) { program.Click(Control<Button>(form, button)); }

        /// <summary>Apply clicked; the payload lines of the frame sent, after its header is checked.</summary>
        string[] Apply(Form form, byte id)
        {
            program.Unit.Clear();
            Click(form, "buttonApply");
            byte[] frame = program.Unit.Next();
            Assert.NotNull(frame);
            // length indexes the checksum byte, two before the end. For a 20-byte frame it is 18,
            // and the payload is bytes 5 to 17.
            int length = frame.Length - 2;
            Assert.Equal(new byte[] { 0x87, id }, frame.Skip(3).Take(2));
            Assert.Equal(Utility.calculateCRC(frame, 1, length - 1), frame[length]);
            // Code page 28591 is ISO-8859-1, which turns each byte into one character.
            string text = Encoding.GetEncoding(28591).GetString(frame, 5, length - 5);
            // StringSplitOptions.None keeps the empty entry after the final CRLF, which the
            // expected arrays include.
            return text.Split(new[] { "\r\n" }, StringSplitOptions.None);
        }

        [Fact]
        public void DisplayBlockFillsTheWindowAndAnAppliedUnitGoesOut()
        {
            Receive(display, DisplayForm.file_id, 227, DisplayBlock);
            var pos = Control<ComboBox>(display, "comboBoxPosFormat");
            var dist = Control<ComboBox>(display, "comboBoxDistUnit");
            var apply = Control<Button>(display, "buttonApply");
            Assert.Equal(new object[] { "DD.DD", "DDMM.MM", "DDMMSS.S" }, program.Ui(() => pos.Items.Cast<object>().ToArray()));
            // The selected item is the value before the brackets.
            Assert.Equal("DDMM.MM", program.Ui(() => pos.SelectedItem));
            Assert.Equal("METRES", program.Ui(() => dist.SelectedItem));
            Assert.Equal(Color.Black, program.Ui(() => apply.ForeColor));

            // Choosing another item marks both the combo box and Apply red.
            program.Ui(() => dist.SelectedItem = "FEET");
            Assert.Equal(Color.Red, program.Ui(() => dist.ForeColor));
            Assert.Equal(Color.Red, program.Ui(() => apply.ForeColor));

            // Lines 1, 2 and 4 are not parsed and go back empty (DisplayData.getSize).
            Assert.Equal(new[] { "DDMM.MM", "", "", "KNOTS", "", "FEET", "CELSIUS", "" }, Apply(display, 227));
            Assert.Equal(Color.Black, program.Ui(() => dist.ForeColor));
            Assert.False(display.getUpdateFlag());
        }

        [Fact]
        public void RtcmBlockFillsTheWindowAndAnAppliedFrequencyGoesOut()
        {
            Receive(rtcm, RtcmForm.file_id, 130, RtcmBlock);
            var source = Control<ComboBox>(rtcm, "comboBoxSource");
            var radio = Control<NumericUpDown>(rtcm, "numericUpDownRadioFreq");
            var period = Control<NumericUpDown>(rtcm, "numericUpDownSteadylinePeriod");
            var sn = Control<TextBox>(rtcm, "textBoxMarinestarSN");
            Assert.Equal("RADIO", program.Ui(() => source.SelectedItem));
            Assert.Equal("MS123456", program.Ui(() => sn.Text));
            Assert.True(program.Ui(() => sn.ReadOnly));
            // A step of 0.1 gives one decimal place.
            Assert.Equal(new decimal[] { 450.5m, 403m, 473m, 0.1m, 1 },
                program.Ui(() => new[] { radio.Value, radio.Minimum, radio.Maximum, radio.Increment, radio.DecimalPlaces }));
            Assert.Equal(new decimal[] { 30, 1, 120, 1 },
                program.Ui(() => new[] { period.Value, period.Minimum, period.Maximum, period.Increment }));

            program.Ui(() => radio.Value = 455.2m);
            Assert.Equal(Color.Red, program.Ui(() => radio.ForeColor));

            string[] sent = Apply(rtcm, 130);
            Assert.Equal(20, sent.Length);
            // Index 8 is the radio frequency line, which carried 450.5 in the block.
            Assert.Equal("455.2", sent[8]);
            // The other lines go back as their values without the brackets, while
            // "EXT/RADIO/LBAND" and "V2/V3" go back as NONE.
            Assert.Equal(new[] { "RADIO", "RTCM3", "NONE", "NONE", "19200", "MS123456", "1545.9" }, sent.Take(7));
            Assert.False(rtcm.getUpdateFlag());
        }

        [Fact]
        public void ReceivedValuesOutOfTheirRangeShowTheFirstChoiceMarked()
        {
            string[] block = (string[])RtcmBlock.Clone();
            // GLONASS is not among the choices, and 1800 is above the maximum of 1675.42.
            block[0] = "GLONASS [EXTERNAL,RADIO,MARINESTAR,ATLAS]";
            block[6] = "1800 [1475.42,1675.42,0.0001]";
            Receive(rtcm, RtcmForm.file_id, 130, block);
            var source = Control<ComboBox>(rtcm, "comboBoxSource");
            var freq = Control<NumericUpDown>(rtcm, "numericUpDownMarinestarFreq");
            var atlas = Control<NumericUpDown>(rtcm, "numericUpDownAtlasFreq");
            // Out-of-range values show the first choice or the minimum, 1475.42, marked red. An
            // untouched control and Apply stay black.
            Assert.Equal("EXTERNAL", program.Ui(() => source.SelectedItem));
            Assert.Equal(1475.42m, program.Ui(() => freq.Value));
            Assert.Equal(Color.Red, program.Ui(() => source.ForeColor));
            Assert.Equal(Color.Red, program.Ui(() => freq.ForeColor));
            Assert.Equal(Color.Black, program.Ui(() => atlas.ForeColor));
            Assert.Equal(Color.Black, program.Ui(() => Control<Button>(rtcm, "buttonApply").ForeColor));
        }

        [Fact]
        public void ApplyWhileLoggingSendsNothingAndDropsTheMarks()
        {
            Receive(display, DisplayForm.file_id, 227, DisplayBlock);
            var dist = Control<ComboBox>(display, "comboBoxDistUnit");
            program.Ui(() => dist.SelectedItem = "FEET");
            ScreenData.loggingState = "LOGGING";
            program.Unit.Clear();

            // CloseBoxAfter returns the message box text, which must ask to stop logging.
            Assert.Contains("Stop logging", program.CloseBoxAfter(() => Click(display, "buttonApply")));

            // No frame arrives within 300 ms, yet the mark and changed are dropped and the update
            // flag stays set.
            Assert.Null(program.Unit.Next(300));
            Assert.Equal(Color.Black, program.Ui(() => dist.ForeColor));
            Assert.False(display.changed);
            Assert.True(display.getUpdateFlag());
        }

        [Fact]
        public void CancelAsksForTheBlockAgainAndItsReplyRestoresTheValue()
        {
            Receive(display, DisplayForm.file_id, 227, DisplayBlock);
            var dist = Control<ComboBox>(display, "comboBoxDistUnit");
            program.Ui(() => dist.SelectedItem = "FEET");
            // Cancel clears the update flag and the marks, and asks the unit for the block again.
            Click(display, "buttonCancel");
            Assert.False(display.getUpdateFlag());
            Assert.Equal(Color.Black, program.Ui(() => dist.ForeColor));

            // The unit's reply is sent straight away, without invalidateUpdate, because Cancel
            // already asked for it.
            program.Unit.Send(227, Lines(DisplayBlock));
            Assert.True(ProgramFixture.WaitFor(() => display.getUpdateFlag() && !display.changed));
            program.Ui(() => display.updateGUIFromSettings(227));
            // The value from the reply is shown again, not the edit.
            Assert.Equal("METRES", program.Ui(() => dist.SelectedItem));
        }
    }
}
