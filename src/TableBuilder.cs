/*
 * Shows a settings text as a two-column table of labels in a TableLayoutPanel, with one row per
 * line. The text before the first colon becomes the header and the rest becomes the value.
 * updateForm parses the text and calls initLayout to rebuild the rows only when the line count
 * differs from the panel's RowCount or from either label list. Otherwise it reuses the existing
 * labels and rewrites their text. headers and values stay parallel, with index i holding row i.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QUALABEX
{
    class TableBuilder
    {
        /// <summary>
        /// Fixed height in pixels of every row, used for each absolute RowStyle that initLayout
        /// adds.
        /// </summary>
        int row_height;
        public List<Label> headers = new List<Label>();
        public List<Label> values = new List<Label>();

        public TableBuilder(int h)
        {
            row_height = h;
        }

        /// <summary>
        /// Removes all rows and builds new ones, each with an empty header label in column 0 and an
        /// empty value label in column 1; with rows 0 the panel is left empty.
        /// </summary>
        void initLayout(TableLayoutPanel tableLayoutPanel, int rows)
        {
            tableLayoutPanel.SuspendLayout();
            // The old labels are disposed, as Controls.Clear only removes them.
            foreach (Label l in headers) l.Dispose();
            foreach (Label l in values) l.Dispose();
            headers.Clear();
            values.Clear();
            tableLayoutPanel.Controls.Clear();
            tableLayoutPanel.RowStyles.Clear();
            if (rows > 0)
            {
                tableLayoutPanel.RowCount = rows;
                for (int i = 0; i < rows; ++i)
                {
                    Label l = new Label();
                    l.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                    l.Text = "";
                    l.AutoSize = true;
                    headers.Add(l);
                    Label k = new Label();
                    k.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                    k.Text = "";
                    k.AutoSize = true;
                    values.Add(k);
                    tableLayoutPanel.Controls.Add(l, 0, i);
                    tableLayoutPanel.Controls.Add(k, 1, i);
                    tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, row_height));
                }
            }
            tableLayoutPanel.ResumeLayout();
        }

        /// <summary>
        /// Returns true once the text is shown and false if anything throws, for example when
        /// settings is null; the exception is only written to the console.
        /// </summary>
        public bool updateForm(TableLayoutPanel tableLayoutPanel, String settings)
        {
            try
            {
                tableLayoutPanel.SuspendLayout();
                // Split always yields at least one field, and a trailing newline adds an empty
                // last field that still gets a row of blank labels.
                String[] fields = settings.Split('\n');
                if (fields.Length > 0)
                {
                    if (tableLayoutPanel.RowCount != fields.Length || fields.Length != headers.Count || fields.Length != values.Count)
                    {
                        // It's right init layout inside SuspendLayout
                        initLayout(tableLayoutPanel, fields.Length);
                    }
                    else
                    {
                        // With the row count unchanged, labels are blanked first, so a line that
                        // lost its header or value shows nothing left over from the previous text.
                        foreach (Label i in headers)
                        {
                            i.Text = "";
                        }
                        foreach (Label i in values)
                        {
                            i.Text = "";
                        }
                    }
                    for (int i = 0; i < fields.Length; ++i)
                    {
                        // Empty lines keep the blank labels set above.
                        if (fields[i].Length > 0)
                        {
                            // Splitting on every colon and then joining parts 1 onward with ':'
                            // keeps colons inside the value: "Time:12:30:05" shows header "Time"
                            // and value "12:30:05".
                            String[] s = fields[i].Split(':');
                            if (s.Length > 0)
                            {
                                // An empty part before the colon, as in ":5", leaves the header
                                // blank while the value is still set.
                                if (s[0].Length > 0)
                                {
                                    headers[i].Text = s[0];
                                }
                                if (s.Length == 1)
                                {
                                    values[i].Text = "";
                                }
                                if (s.Length == 2)
                                {
                                    values[i].Text = s[1];
                                }
                                else if (s.Length > 2)
                                {
                                    values[i].Text = s[1];
                                    for (int k = 2; k < s.Length; ++k)
                                    {
                                        values[i].Text += ":" + s[k];
                                    }
                                }
                            }
                        }
                    }
                }
                tableLayoutPanel.ResumeLayout();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return false;
            }
            return true;
        }
    }
}
