namespace QUALABEX
{
    partial class SensorsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;

        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonCancel;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;

        private System.Windows.Forms.ComboBox comboBoxHeaveEn;
        private System.Windows.Forms.ComboBox comboBoxHeaveBaud;
        private System.Windows.Forms.ComboBox comboBoxTideEn;
        private System.Windows.Forms.ComboBox comboBoxTideBaud;
        private System.Windows.Forms.ComboBox comboBoxCompassEn;
        private System.Windows.Forms.ComboBox comboBoxCompassBaud;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorsForm));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxHeaveEn = new System.Windows.Forms.ComboBox();
            this.comboBoxTideEn = new System.Windows.Forms.ComboBox();
            this.comboBoxCompassEn = new System.Windows.Forms.ComboBox();
            this.comboBoxHeaveBaud = new System.Windows.Forms.ComboBox();
            this.comboBoxTideBaud = new System.Windows.Forms.ComboBox();
            this.comboBoxCompassBaud = new System.Windows.Forms.ComboBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.label4, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.label5, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.label6, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.comboBoxHeaveEn, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.comboBoxTideEn, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.comboBoxCompassEn, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.comboBoxHeaveBaud, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.comboBoxTideBaud, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.comboBoxCompassBaud, 1, 5);
            this.tableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel.MaximumSize = new System.Drawing.Size(417, 186);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 6;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(417, 186);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Heave";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "Tide";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 15);
            this.label3.TabIndex = 2;
            this.label3.Text = "Compass";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 101);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 15);
            this.label4.TabIndex = 3;
            this.label4.Text = "Heave baud";
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 132);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 15);
            this.label5.TabIndex = 4;
            this.label5.Text = "Tide baud";
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 163);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 15);
            this.label6.TabIndex = 5;
            this.label6.Text = "Compass baud";
            // 
            // comboBoxHeaveEn
            // 
            this.comboBoxHeaveEn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxHeaveEn.Enabled = false;
            this.comboBoxHeaveEn.FormattingEnabled = true;
            this.comboBoxHeaveEn.Location = new System.Drawing.Point(153, 5);
            this.comboBoxHeaveEn.Name = "comboBoxHeaveEn";
            this.comboBoxHeaveEn.Size = new System.Drawing.Size(261, 23);
            this.comboBoxHeaveEn.TabIndex = 6;
            this.comboBoxHeaveEn.TabStop = false;
            this.comboBoxHeaveEn.SelectedIndexChanged += new System.EventHandler(this.valueChanged);
            // 
            // comboBoxTideEn
            // 
            this.comboBoxTideEn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxTideEn.Enabled = false;
            this.comboBoxTideEn.FormattingEnabled = true;
            this.comboBoxTideEn.Location = new System.Drawing.Point(153, 36);
            this.comboBoxTideEn.Name = "comboBoxTideEn";
            this.comboBoxTideEn.Size = new System.Drawing.Size(261, 23);
            this.comboBoxTideEn.TabIndex = 7;
            this.comboBoxTideEn.TabStop = false;
            this.comboBoxTideEn.SelectedIndexChanged += new System.EventHandler(this.valueChanged);
            // 
            // comboBoxCompassEn
            // 
            this.comboBoxCompassEn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCompassEn.Enabled = false;
            this.comboBoxCompassEn.FormattingEnabled = true;
            this.comboBoxCompassEn.Location = new System.Drawing.Point(153, 67);
            this.comboBoxCompassEn.Name = "comboBoxCompassEn";
            this.comboBoxCompassEn.Size = new System.Drawing.Size(261, 23);
            this.comboBoxCompassEn.TabIndex = 8;
            this.comboBoxCompassEn.TabStop = false;
            this.comboBoxCompassEn.SelectedIndexChanged += new System.EventHandler(this.valueChanged);
            // 
            // comboBoxHeaveBaud
            // 
            this.comboBoxHeaveBaud.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxHeaveBaud.Enabled = false;
            this.comboBoxHeaveBaud.FormattingEnabled = true;
            this.comboBoxHeaveBaud.Location = new System.Drawing.Point(153, 98);
            this.comboBoxHeaveBaud.Name = "comboBoxHeaveBaud";
            this.comboBoxHeaveBaud.Size = new System.Drawing.Size(261, 23);
            this.comboBoxHeaveBaud.TabIndex = 9;
            this.comboBoxHeaveBaud.TabStop = false;
            this.comboBoxHeaveBaud.SelectedIndexChanged += new System.EventHandler(this.valueChanged);
            // 
            // comboBoxTideBaud
            // 
            this.comboBoxTideBaud.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxTideBaud.Enabled = false;
            this.comboBoxTideBaud.FormattingEnabled = true;
            this.comboBoxTideBaud.Location = new System.Drawing.Point(153, 129);
            this.comboBoxTideBaud.Name = "comboBoxTideBaud";
            this.comboBoxTideBaud.Size = new System.Drawing.Size(261, 23);
            this.comboBoxTideBaud.TabIndex = 10;
            this.comboBoxTideBaud.TabStop = false;
            this.comboBoxTideBaud.SelectedIndexChanged += new System.EventHandler(this.valueChanged);
            // 
            // comboBoxCompassBaud
            // 
            this.comboBoxCompassBaud.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCompassBaud.Enabled = false;
            this.comboBoxCompassBaud.FormattingEnabled = true;
            this.comboBoxCompassBaud.Location = new System.Drawing.Point(153, 160);
            this.comboBoxCompassBaud.Name = "comboBoxCompassBaud";
            this.comboBoxCompassBaud.Size = new System.Drawing.Size(261, 23);
            this.comboBoxCompassBaud.TabIndex = 11;
            this.comboBoxCompassBaud.TabStop = false;
            this.comboBoxCompassBaud.SelectedIndexChanged += new System.EventHandler(this.valueChanged);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonApply);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 190);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(423, 47);
            this.panelButtons.TabIndex = 1;
            // 
            // buttonApply
            // 
            this.buttonApply.Enabled = false;
            this.buttonApply.Location = new System.Drawing.Point(313, 8);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(72, 25);
            this.buttonApply.TabIndex = 1;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(213, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 25);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // SensorsForm
            // 
            this.AcceptButton = this.buttonApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(423, 237);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.tableLayoutPanel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(439, 276);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "SensorsForm";
            this.Text = "SENSORS";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
