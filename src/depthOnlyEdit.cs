/*
 * Holds two independent pieces: a static Parser that turns setting strings into checked values,
 * and a small Windows Forms dialog for stepping an integer depth up or down. The parser strings
 * take the forms value, value[min,max,inc], value[min,max,inc,units] or value[opt1,opt2,...]. Each
 * overload with a range_err parameter returns false when the text cannot be read. When the text
 * can be read but falls outside its bounds, it returns true with range_err set and substitutes the
 * lower bound or first option. The dialog keeps its current depth in one field that the text box,
 * the Up/Down buttons and Apply all read or write, and Apply passes it to onDepthApplied
 * subscribers.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace QUALABEX
{
	internal static class Parser
    {
        /// <summary>
        /// Checks a plain number against bounds supplied by the caller rather than bounds embedded
        /// in the text. Parsing uses the invariant culture with NumberStyles.Float, so '.' is the
        /// decimal separator, exponents such as 1e3 are accepted and surrounding whitespace is
        /// ignored. str must not be null, since its Length is read first.
        /// </summary>
        public static bool parsingDoubleRange(string str, out string value, double minimum_def, double maximum_def, ref bool range_err)
        {
            value = "";
            range_err = false;
            // Empty input and any text containing '[' return false; bracketed ranges are handled
            // by the other overloads.
            if (str.Length > 0)
            {
                if (!str.Contains('['))
                {
                    double d;
                    if (Double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    {
                        // Both bounds are inclusive. Example with bounds 0 and 10: "10" gives
                        // value "10", while "12" gives value "0" with range_err true and the
                        // method still returns true, so callers must check range_err to tell a
                        // substitution from a clean parse.
                        if (d >= minimum_def && d <= maximum_def)
                        {
                            value = d.ToString(CultureInfo.InvariantCulture);
                            return true;
                        }
                        else
                        {
                            value = minimum_def.ToString(CultureInfo.InvariantCulture);
                            range_err = true;
                            return true;
                        }
                    }
                    else return false;
                }
                else return false;
            }
            else return false;

        }

        /// <summary>
        /// Integer twin of the bounded double parser above, with the same empty, '[' and
        /// out-of-range rules.
        /// </summary>
        public static bool parsingIntRange(string str, out string value, int minimum_def, int maximum_def, ref bool range_err)
        {
            value = "";
            range_err = false;
            if (str.Length > 0)
            {
                if (!str.Contains('['))
                {
                    int d;
                    // Int32.TryParse without a culture argument follows the current culture's
                    // integer rules; a decimal point or a number beyond Int32 range makes the
                    // parse fail and the method return false.
                    if (Int32.TryParse(str, out d))
                    {
                        if (d >= minimum_def && d <= maximum_def)
                        {
                            value = d.ToString(CultureInfo.InvariantCulture);
                            return true;
                        }
                        else
                        {
                            value = minimum_def.ToString(CultureInfo.InvariantCulture);
                            range_err = true;
                            return true;
                        }
                    }
                    else return false;
                }
                else return false;
            }
            else return false;

        }

        /// <summary>
        /// Reads text of the form value[min,max,inc,units] or value[min,max,inc], where the bounds
        /// come from the text itself. Plain text without brackets is taken as a fixed value, with
        /// minimum and maximum both set to it and inc left at inc_def. Every out parameter is
        /// assigned at the start, so a false return before the range is read leaves minimum =
        /// maximum = 0, inc = inc_def and empty units.
        /// </summary>
        public static bool parsingDoubleRange(string str, out string value, out double minimum, out double maximum, out double inc, out string units, double inc_def, ref bool range_err)
        {
            value = "";
            minimum = maximum = 0;
            inc = inc_def;
            units = "";
            range_err = false;
            if (str.Length > 0)
            {
                // Double quotes are blanked and the ends trimmed, so a value wrapped in double
                // quotes parses the same as an unquoted one.
                str = str.Replace('"', ' ').Trim();
                if (str.Contains('['))
                {

                    // Splitting on both brackets yields at least three parts for well-formed
                    // input: "5[0,10,1,mm]" gives "5", "0,10,1,mm" and "". Text after ']' is
                    // ignored, and a string with '[' but no ']' has only two parts and returns
                    // false.
                    String[] strlist = str.Split(new Char[] { '[', ']' });
                    if (strlist.Length > 2)
                    {
                        String[] strlist2 = strlist[1].Split(new Char[] { ',' });
                        // Four or more comma fields mean units are present: the fourth field is
                        // taken as units and any further fields are ignored. Inner spaces such as
                        // "0, 10" are tolerated because NumberStyles.Float allows leading and
                        // trailing whitespace.
                        if (strlist2.Length > 3)
                        {
                            // The range is parsed before the value, so a bad range returns false
                            // even when the value itself is valid, and minimum, maximum and inc
                            // may already hold parsed numbers at that point.
                            if (!Double.TryParse(strlist2[0], NumberStyles.Float, CultureInfo.InvariantCulture, out minimum)) return false;
                            if (!Double.TryParse(strlist2[1], NumberStyles.Float, CultureInfo.InvariantCulture, out maximum)) return false;
                            if (!Double.TryParse(strlist2[2], NumberStyles.Float, CultureInfo.InvariantCulture, out inc)) return false;
                            double d;
                            // Example "12[0,10,1,mm]": 12 is above maximum 10, so value becomes
                            // "0", units "mm", range_err true, and the result is still true. inc
                            // is returned as read and is not used to check the value.
                            if (Double.TryParse(strlist[0], NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                            {
                                if (d >= minimum && d <= maximum)
                                {
                                    value = d.ToString(CultureInfo.InvariantCulture);
                                    units = strlist2[3].Trim();
                                    return true;
                                }
                                else
                                {
                                    value = minimum.ToString(CultureInfo.InvariantCulture);
                                    units = strlist2[3].Trim();
                                    range_err = true;
                                    return true;
                                }
                            }
                            else return false;
                        }
                        else if (strlist2.Length > 2)
                        {
                            // Exactly three fields: the same checks as above with units left
                            // empty; fewer than three fields return false.
                            if (!Double.TryParse(strlist2[0], NumberStyles.Float, CultureInfo.InvariantCulture, out minimum)) return false;
                            if (!Double.TryParse(strlist2[1], NumberStyles.Float, CultureInfo.InvariantCulture, out maximum)) return false;
                            if (!Double.TryParse(strlist2[2], NumberStyles.Float, CultureInfo.InvariantCulture, out inc)) return false;
                            double d;
                            if (Double.TryParse(strlist[0], NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                            {
                                if (d >= minimum && d <= maximum)
                                {
                                    value = d.ToString(CultureInfo.InvariantCulture);
                                    return true;
                                }
                                else
                                {
                                    value = minimum.ToString(CultureInfo.InvariantCulture);
                                    range_err = true;
                                    return true;
                                }
                            }
                            else return false;
                        }
                        else return false;
                    }
                    else return false;
                }
                else
                {
                    // Without brackets the number itself becomes the whole range, e.g. "7.5" gives
                    // value "7.5", minimum 7.5 and maximum 7.5; range_err is never set on this
                    // path.
                    double d;
                    if (Double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    {
                        value = d.ToString(CultureInfo.InvariantCulture);
                        minimum = d;
                        maximum = d;
                        return true;
                    }
                    else return false;
                }
            }
            else return false;
        }

        /// <summary>
        /// Same as the overload above but without units: it needs at least three comma fields, and
        /// any fourth field, such as a units name, is ignored rather than returned.
        /// </summary>
        public static bool parsingDoubleRange(string str, out string value, out double minimum, out double maximum, out double inc, double inc_def, ref bool range_err)
        {
            value = "";
            minimum = maximum = 0;
            inc = inc_def;
            range_err = false;
            if (str.Length > 0)
            {
                str = str.Replace('"', ' ').Trim();
                if (str.Contains('['))
                {
                    String[] strlist = str.Split(new Char[] { '[', ']' });
                    if (strlist.Length > 2)
                    {
                        String[] strlist2 = strlist[1].Split(new Char[] { ',' });
                        if (strlist2.Length > 2)
                        {
                            if (!Double.TryParse(strlist2[0], NumberStyles.Float, CultureInfo.InvariantCulture, out minimum)) return false;
                            if (!Double.TryParse(strlist2[1], NumberStyles.Float, CultureInfo.InvariantCulture, out maximum)) return false;
                            if (!Double.TryParse(strlist2[2], NumberStyles.Float, CultureInfo.InvariantCulture, out inc)) return false;
                            double d;
                            if (Double.TryParse(strlist[0], NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                            {
                                if (d >= minimum && d <= maximum)
                                {
                                    value = d.ToString(CultureInfo.InvariantCulture);
                                    return true;
                                }
                                else
                                {
                                    value = minimum.ToString(CultureInfo.InvariantCulture);
                                    range_err = true;
                                    return true;
                                }
                            }
                            else return false;
                        }
                        else return false;
                    }
                    else return false;
                }
                else
                {
                    double d;
                    if (Double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    {
                        value = d.ToString(CultureInfo.InvariantCulture);
                        minimum = d;
                        maximum = d;
                        return true;
                    }
                    else return false;
                }
            }
            else return false;
        }

        /// <summary>
        /// Integer version of the range parser with units. Fields are read with Int32.TryParse in
        /// the current culture, so "5[0,10,0.5]" returns false because 0.5 is not an integer. The
        /// rules for quotes, field counts and out-of-range values match the double version.
        /// </summary>
        public static bool parsingIntRange(string str, out string value, out int minimum, out int maximum, out int inc, out string units, int inc_def, ref bool range_err)
        {
            value = "";
            minimum = maximum = 0;
            units = "";
            inc = inc_def;
            range_err = false;
            if (str.Length > 0)
            {
                str = str.Replace('"', ' ').Trim();
                if (str.Contains('['))
                {

                    String[] strlist = str.Split(new Char[] { '[', ']' });
                    if (strlist.Length > 2)
                    {
                        String[] strlist2 = strlist[1].Split(new Char[] { ',' });
                        if (strlist2.Length > 3)
                        {
                            // Example "3[5,20,5,px]": minimum 5, maximum 20, inc 5; 3 is below 5,
                            // so value is "5", units "px" and range_err true.
                            if (!Int32.TryParse(strlist2[0], out minimum)) return false;
                            if (!Int32.TryParse(strlist2[1], out maximum)) return false;
                            if (!Int32.TryParse(strlist2[2], out inc)) return false;
                            int d;
                            if (Int32.TryParse(strlist[0], out d))
                            {
                                if (d >= minimum && d <= maximum)
                                {
                                    value = d.ToString(CultureInfo.InvariantCulture);
                                    units = strlist2[3].Trim();
                                    return true;
                                }
                                else
                                {
                                    value = minimum.ToString(CultureInfo.InvariantCulture);
                                    units = strlist2[3].Trim();
                                    range_err = true;
                                    return true;
                                }
                            }
                            else return false;
                        }
                        else if (strlist2.Length > 2)
                        {
                            if (!Int32.TryParse(strlist2[0], out minimum)) return false;
                            if (!Int32.TryParse(strlist2[1], out maximum)) return false;
                            if (!Int32.TryParse(strlist2[2], out inc)) return false;
                            int d;
                            if (Int32.TryParse(strlist[0], out d))
                            {
                                if (d >= minimum && d <= maximum)
                                {
                                    value = d.ToString(CultureInfo.InvariantCulture);
                                    return true;
                                }
                                else
                                {
                                    value = minimum.ToString(CultureInfo.InvariantCulture);
                                    range_err = true;
                                    return true;
                                }
                            }
                            else return false;
                        }
                        else return false;
                    }
                    else return false;
                }
                else
                {
                    int d;
                    if (Int32.TryParse(str, out d))
                    {
                        value = d.ToString(CultureInfo.InvariantCulture);
                        minimum = d;
                        maximum = d;
                        return true;
                    }
                    else return false;
                }
            }
            else return false;
        }

        /// <summary>
        /// Integer range parser without units; it needs at least three comma fields and ignores any
        /// beyond the third.
        /// </summary>
        public static bool parsingIntRange(string str, out string value, out int minimum, out int maximum, out int inc, int inc_def, ref bool range_err)
        {
            value = "";
            minimum = maximum = 0;
            inc = inc_def;
            range_err = false;
            if (str.Length > 0)
            {
                str = str.Replace('"', ' ').Trim();
                if (str.Contains('['))
                {
                    String[] strlist = str.Split(new Char[] { '[', ']' });
                    if (strlist.Length > 2)
                    {
                        String[] strlist2 = strlist[1].Split(new Char[] { ',' });
                        if (strlist2.Length > 2)
                        {
                            if (!Int32.TryParse(strlist2[0], out minimum)) return false;
                            if (!Int32.TryParse(strlist2[1], out maximum)) return false;
                            if (!Int32.TryParse(strlist2[2], out inc)) return false;
                            int d;
                            if (Int32.TryParse(strlist[0], out d))
                            {
                                if (d >= minimum && d <= maximum)
                                {
                                    value = d.ToString(CultureInfo.InvariantCulture);
                                    return true;
                                }
                                else
                                {
                                    value = minimum.ToString(CultureInfo.InvariantCulture);
                                    range_err = true;
                                    return true;
                                }
                            }
                            else return false;
                        }
                        else return false;
                    }
                    else return false;
                }
                else
                {
                    int d;
                    if (Int32.TryParse(str, out d))
                    {
                        value = d.ToString(CultureInfo.InvariantCulture);
                        minimum = d;
                        maximum = d;
                        return true;
                    }
                    else return false;
                }
            }
            else return false;
        }

        /// <summary>
        /// Validates text against a set of allowed strings and returns that set in list. When
        /// list_def is given it takes precedence over any brackets in str, and the whole trimmed
        /// text must match an entry exactly, case included. Otherwise a bracketed form
        /// value[opt1,opt2,...] supplies the options, and plain text becomes a one-entry list
        /// holding itself.
        /// </summary>
        public static bool parsingStrList(string str, out string value, out List<string> list, String[] list_def, ref bool range_err)
        {
            value = "";
            range_err = false;
            list = new List<string>();
            if (str.Length > 0)
            {
                str = str.Replace('"', ' ').Trim();
                // list_def must hold at least one entry, because a miss falls back to list[0].
                // Example with list_def {"low","high"}: "high" gives value "high", while "mid"
                // gives value "low" with range_err true.
                if(list_def!=null)
                {
                    list = list_def.ToList();
                    if (list.Contains(str))
                    {
                        value = str;
                        return true;
                    }
                    else
                    {
                        value = list[0];
                        range_err = true;
                        return true;
                    }
                }
                else if (str.Contains('['))
                {
                    String[] strlist = str.Split(new Char[] { '[', ']' });
                    if (strlist.Length > 2)
                    {
                        String[] strlist2 = strlist[1].Split(new Char[] { ',' });
                        if (strlist2.Length > 0)
                        {
                            // Each option is trimmed, so "b[a, b, c]" yields the list a, b, c and
                            // the value "b".
                            for (int l = 0; l < strlist2.Length; l++)
                            {
                                list.Add(strlist2[l].Trim());
                            }

                            // A value that is not in the list, including an empty one as in
                            // "[a,b]", yields the first option with range_err true.
                            if(list.Contains(strlist[0].Trim()))
                            {
                                value = strlist[0].Trim();
                                return true;
                            }
                            else
                            {
                                value = list[0];
                                range_err = true;
                                return true;
                            }
                        }
                        
                        else return false;
                    }
                    else return false;
                }
                else
                {
                    // Without brackets any text is accepted as-is and range_err stays false.
                    value = str;
                    list.Add(str);
                    return true;
                }
            }
            else return false;
        }

        /// <summary>
        /// Extracts the value part only: the trimmed text before '[' when brackets are present, or
        /// the whole trimmed text otherwise. The options are not read or checked, so
        /// "red[blue,green]" returns true with value "red".
        /// </summary>
        public static bool parsingStrList(string str, out string value)
        {
            value = "";
            if (str.Length > 0)
            {
                str = str.Replace('"', ' ').Trim();

                if (str.Contains('['))
                {
                    String[] strlist = str.Split(new Char[] { '[', ']' });
                    // A '[' without a following ']' leaves only two parts, so the method returns
                    // false.
                    if (strlist.Length > 2)
                    {
                        value = strlist[0].Trim();                  
                        return true;
                    }
                    else return false;
                }
                else
                {
                    value = str;                  
                    return true;
                }
            }
            else return false;
        }

        /// <summary>
        /// Returns the scale of a decimal, i.e. how many digits are stored after the decimal point,
        /// trailing zeros included: 1.250m gives 3, 1.25m gives 2 and 5m gives 0.
        /// </summary>
        public static int getNumDecimalsPlaces(decimal val)
        {
            // decimal.GetBits puts the flags word in element 3 with the scale in bits 16-23; on a
            // little-endian machine BitConverter.GetBytes places those bits at byte index 2.
            return BitConverter.GetBytes(decimal.GetBits(val)[3])[2];
        }

    }

    /// <summary>
    /// Dialog for editing one integer depth between min and max. The caller constructs it with the
    /// bounds, calls setDepth and subscribes to onDepthApplied. Apply raises the event and sets
    /// DialogResult to OK; Cancel sets it to Cancel without raising the event.
    /// </summary>
    public class depthOnlyEdit : Form
    {
        /// <summary>
        /// Inclusive lower bound for depth; this default is replaced by the constructor argument.
        /// </summary>
        private int min = 2;

        private int max = 200;

        /// <summary>
        /// Current depth, the one value shared by the text box handler, the Up/Down handlers and
        /// Apply. It is a decimal, but the text box always shows it truncated to int.
        /// </summary>
        private decimal depth;

        private IContainer components;
        private TextBox textBoxDepth;
        private Button buttonUp;
        private Button buttonDown;
        private Button buttonApply;
        private Button buttonCancel;
        private ComboBox comboBoxIncrease;
        private Label label1;

        public delegate void depthApplied(decimal depth);

        /// <summary>
        /// Raised by Apply with the current depth; in this class it is the only route by which the
        /// edited value leaves the dialog.
        /// </summary>
        public event depthApplied onDepthApplied;

        /// <summary>
        /// mi and ma become the inclusive bounds. SelectedIndex is set after InitializeComponent
        /// because the combo items are added there; index 0 selects a step of 1.
        /// </summary>
        public depthOnlyEdit(int mi, int ma)
        {
            InitializeComponent();
            min = mi;
            max = ma;

            comboBoxIncrease.SelectedIndex = 0;
        }

        /// <summary>
        /// Stores the value, then writes its integer part to the text box. When that changes the
        /// text, TextChanged runs and, if the number lies within bounds, replaces depth with the
        /// truncated integer, so setDepth(12.7m) leaves depth at 12. An out-of-range value shows
        /// the bounds message and keeps the decimal as passed. Until this is called depth is 0, so
        /// Up with min 2 and step 1 gives 1 and is rejected.
        /// </summary>
        public void setDepth(decimal dpth)
        {
            depth = dpth;
            textBoxDepth.Text = ((int)dpth).ToString();
        }

        /// <summary>
        /// Closes the dialog without raising onDepthApplied, so changes made in the dialog are not
        /// passed on.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // The null check skips raising the event when nothing is subscribed; handlers run
            // before DialogResult is set, while the form is still open.
            if (onDepthApplied != null)
            {
                onDepthApplied(depth);
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Adds the step chosen in the combo box; indices 0 to 4 map to 1, 2, 4, 8 and 10, matching
        /// the order of the items added in InitializeComponent, so reordering those items changes
        /// the step sizes. With no selection the index is -1, which shows "Error" and leaves depth
        /// unchanged.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            decimal val = 0;
            switch (comboBoxIncrease.SelectedIndex)
            {
                case 0:
                    val = depth + 1;
                    break;
                case 1:
                    val = depth + 2;
                    break;
                case 2:
                    val = depth + 4;
                    break;
                case 3:
                    val = depth + 8;
                    break;
                case 4:
                    val = depth + 10;
                    break;
                default:
                    MessageBox.Show("Error");
                    return;
            }
            
            // Out-of-range results are rejected, not clamped: with max 200, depth 195 and step 10,
            // the sum 205 shows the bounds message and depth stays 195.
            if (val > max || val < min)
            {
                MessageBox.Show(String.Format("Value must be between {0} and {1}", min, max));
                return;
            }

            depth = val;

            // Writing the text fires TextChanged, which re-parses the same integer and stores it
            // again.
            textBoxDepth.Text = ((int)depth).ToString();
        }

        /// <summary>
        /// Mirror of buttonUp_Click that subtracts the selected step; with min 2, depth 5 and step
        /// 4, the result 1 is rejected and depth stays 5.
        /// </summary>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            decimal val = 0;

            switch (comboBoxIncrease.SelectedIndex)
            {
                case 0:
                    val = depth - 1;
                    break;
                case 1:
                    val = depth - 2;
                    break;
                case 2:
                    val = depth - 4;
                    break;
                case 3:
                    val = depth - 8;
                    break;
                case 4:
                    val = depth - 10;
                    break;
                default:
                    MessageBox.Show("Error");
                    return;
            }

            if (val > max || val < min)
            {
                MessageBox.Show(String.Format("Value must be between {0} and {1}", min, max));
                return;
            }

            depth = val;

            textBoxDepth.Text = ((int)depth).ToString();
        }

        /// <summary>
        /// Runs on every change to the text box, including the writes made by setDepth and the
        /// Up/Down handlers, so each keystroke is checked on its own. With min 10, typing the 1 of
        /// 15 already shows the bounds message; depth then keeps its previous value while the box
        /// still shows the typed text.
        /// </summary>
        private void textBoxDepth_TextChanged(object sender, EventArgs e)
        {
            int val;
            try
            {
                // Convert.ToDecimal follows the current culture and throws on empty or non-numeric
                // text; the cast to int drops any fraction.
                val = (int)Convert.ToDecimal(textBoxDepth.Text);
                if (val > max || val < min)
                {
                    MessageBox.Show(String.Format("Value must be between {0} and {1}", min, max));
                    return;
                }
                else
                {
                    depth = val;
                }

            }
            catch (Exception)
            {
                // Clearing the box or typing a letter lands here. The text is reset to the last
                // accepted depth, which runs this handler once more with a valid number.
                MessageBox.Show("Value must be an integer ");
                textBoxDepth.Text = ((int)depth).ToString();
                return;
            }
        }

        /// <summary>
        /// Disposes the designer component container when present, then lets the base Form release
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires each Click and TextChanged handler. The
        /// combo box is a fixed drop-down list whose item order must match the step switch in the
        /// Up/Down handlers, and the form icon is loaded from this form type's resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(depthOnlyEdit));
            textBoxDepth = new TextBox();
            buttonUp = new Button();
            buttonDown = new Button();
            buttonApply = new Button();
            buttonCancel = new Button();
            comboBoxIncrease = new ComboBox();
            label1 = new Label();
            this.SuspendLayout();

            textBoxDepth.Font = new Font("Microsoft Sans Serif", 48F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            textBoxDepth.Location = new Point(12, 12);
            textBoxDepth.Name = "textBoxDepth";
            textBoxDepth.Size = new Size(252, 80);
            textBoxDepth.TabIndex = 0;
            textBoxDepth.TextAlign = HorizontalAlignment.Right;
            textBoxDepth.TextChanged += new EventHandler(textBoxDepth_TextChanged);

            buttonUp.Font = new Font("Microsoft Sans Serif", 26.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonUp.Location = new Point(12, 191);
            buttonUp.Name = "buttonUp";
            buttonUp.Size = new Size(120, 74);
            buttonUp.TabIndex = 1;
            buttonUp.Text = "Up";
            buttonUp.UseVisualStyleBackColor = true;
            buttonUp.Click += new EventHandler(buttonUp_Click);

            buttonDown.Font = new Font("Microsoft Sans Serif", 26.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonDown.Location = new Point(144, 191);
            buttonDown.Name = "buttonDown";
            buttonDown.Size = new Size(120, 74);
            buttonDown.TabIndex = 2;
            buttonDown.Text = "Down";
            buttonDown.UseVisualStyleBackColor = true;
            buttonDown.Click += new EventHandler(buttonDown_Click);

            buttonApply.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonApply.Location = new Point(145, 289);
            buttonApply.Name = "buttonApply";
            buttonApply.Size = new Size(120, 74);
            buttonApply.TabIndex = 4;
            buttonApply.Text = "Apply";
            buttonApply.UseVisualStyleBackColor = true;
            buttonApply.Click += new EventHandler(buttonApply_Click);

            buttonCancel.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonCancel.Location = new Point(12, 289);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(120, 74);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);

            comboBoxIncrease.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxIncrease.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            comboBoxIncrease.FormattingEnabled = true;
            comboBoxIncrease.Items.AddRange(new object[] { "1", "2", "4", "8", "10" });
            comboBoxIncrease.Location = new Point(12, 136);
            comboBoxIncrease.Name = "comboBoxIncrease";
            comboBoxIncrease.Size = new Size(252, 37);
            comboBoxIncrease.TabIndex = 5;

            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new Point(12, 108);
            label1.Name = "label1";
            label1.Size = new Size(173, 25);
            label1.TabIndex = 6;
            label1.Text = "Increase Amount";

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(278, 379);
            this.Controls.Add(label1);
            this.Controls.Add(comboBoxIncrease);
            this.Controls.Add(buttonApply);
            this.Controls.Add(buttonCancel);
            this.Controls.Add(buttonDown);
            this.Controls.Add(buttonUp);
            this.Controls.Add(textBoxDepth);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "depthOnlyEdit";
            this.Text = "Edit Maximum Depth";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
