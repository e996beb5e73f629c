using System.ComponentModel;
using System.Windows.Forms;

namespace QUALABEX
{
    partial class main_parent
    {
        private delegate void DelegateMsgText(string show);
        private delegate bool DelegateUpdateForm(int id);
        private delegate bool DelegateUpdateFormFromString(string settings);
        private delegate bool DelegateUpdateFormFromSettings(string[] settings);
        private delegate void DelegateSetUnits(string speedUnit, string distanceUnit, string temperatureUnit);
        private delegate void DelegateSetVersion(string s_ver, string es1_ver, string es2_ver);

        #region delegate void StopDelegate();
        public delegate void StopDelegate();
        #endregion

        #region protected override void Dispose( bool disposing )
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }
        #endregion

        
        #region member data
        private IContainer components;
        
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabelMessage;
        private Timer timerTick;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonES;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private ToolStripButton toolStripButtonOff;
        private ToolStripButton toolStripButtonRTCM;
        private ToolStripButton toolStripButtonInfo;
        private ToolStripButton toolStripButtonRTOUT;
        private ToolStripButton toolStripButtonGNSS;
        private ToolStripButton toolStripButtonStatus;
        private ToolStripButton toolStripButtonEcho_hf;
        private ToolStripButton toolStripButtonEcho_lf;
        private ToolStripButton toolStripButtonPosConsole;
        private ToolStripButton toolStripButtonRawConsole;
        private ToolStripButton toolStripButtonSensors;
        private ToolStripButton toolStripButtonDisplay;
        private ToolStripButton toolStripButtonViewerToggle;
        #endregion
    
        #region InitializeComponent()
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(main_parent));
            this.statusStrip = new StatusStrip();
            this.toolStripStatusLabelMessage = new ToolStripStatusLabel();
            this.timerTick = new Timer(this.components);
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonOff = new ToolStripButton();
            this.toolStripButtonES = new ToolStripButton();
            this.toolStripButtonRTOUT = new ToolStripButton();
            this.toolStripButtonGNSS = new ToolStripButton();
            this.toolStripButtonRTCM = new ToolStripButton();
            this.toolStripButtonSensors = new ToolStripButton();
            this.toolStripButtonDisplay = new ToolStripButton();
            this.toolStripButtonEcho_hf = new ToolStripButton();
            this.toolStripButtonEcho_lf = new ToolStripButton();
            this.toolStripButtonPosConsole = new ToolStripButton();
            this.toolStripButtonRawConsole = new ToolStripButton();
            this.toolStripButtonInfo = new ToolStripButton();
            this.toolStripButtonStatus = new ToolStripButton();
            this.toolStripButtonViewerToggle = new ToolStripButton();
            this.timer1 = new Timer(this.components);
            this.timer2 = new Timer(this.components);
            statusStrip.SuspendLayout();
            toolStrip1.SuspendLayout();
            this.SuspendLayout();

            this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.toolStripStatusLabelMessage });
            this.statusStrip.Location = new System.Drawing.Point(0, 489);
            this.statusStrip.Name = "statusStrip";            
            this.statusStrip.Padding = new Padding(2, 0, 14, 0);
            this.statusStrip.Size = new System.Drawing.Size(824, 22);
            this.statusStrip.TabIndex = 2;

            this.toolStripStatusLabelMessage.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabelMessage.Name = "toolStripStatusLabelMessage";
            this.toolStripStatusLabelMessage.Size = new System.Drawing.Size(0, 17);
            
            this.timerTick.Tick += new System.EventHandler(this.timerTick_Tick);
            //
            // toolStrip1
            //
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonOff,            
            this.toolStripButtonES,
            this.toolStripButtonRTOUT,
            this.toolStripButtonGNSS,   
            this.toolStripButtonRTCM,        
            this.toolStripButtonSensors,
            this.toolStripButtonDisplay,
            this.toolStripButtonEcho_hf,
            this.toolStripButtonEcho_lf,
            this.toolStripButtonPosConsole,
            this.toolStripButtonRawConsole,            
                this.toolStripButtonInfo,
                this.toolStripButtonStatus,
                this.toolStripButtonViewerToggle,
                });

            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new Padding(0, 0, 2, 0);
            this.toolStrip1.Size = new System.Drawing.Size(824, 50);
            this.toolStrip1.TabIndex = 4;


            // 
            // toolstripbuttonOff
            // 
            this.toolStripButtonOff.Alignment = ToolStripItemAlignment.Right;
            this.toolStripButtonOff.AutoToolTip = false;
            this.toolStripButtonOff.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOff.Image = QUALABEX.Properties.Resources.OFF_b;
            this.toolStripButtonOff.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonOff.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOff.Margin = new Padding(2, 1, 2, 1);
            this.toolStripButtonOff.Name = "toolStripButtonOff";
            this.toolStripButtonOff.Size = new System.Drawing.Size(44, 48);
            this.toolStripButtonOff.TextImageRelation = TextImageRelation.ImageAboveText;
       

            //
            // toolStripButtonES
            //
            this.toolStripButtonES.AutoToolTip = false;
            this.toolStripButtonES.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonES.Image = QUALABEX.Properties.Resources.echo_sounder_b;
            this.toolStripButtonES.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonES.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonES.Margin = new Padding(2, 2, 2, 1);
            this.toolStripButtonES.Name = "toolStripButtonES";
            this.toolStripButtonES.Size = new System.Drawing.Size(44, 47);
            this.toolStripButtonES.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonES.ToolTipText = "Echosounders";
            this.toolStripButtonES.Click += new System.EventHandler(this.toolStripButtonES_Click);
            //
            // toolStripButtonRTOUT
            // 
            this.toolStripButtonRTOUT.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRTOUT.Image = QUALABEX.Properties.Resources.output_b;
            this.toolStripButtonRTOUT.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonRTOUT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRTOUT.Margin = new Padding(2, 1, 2, 1);
            this.toolStripButtonRTOUT.Name = "toolStripButtonRTOUT";
            this.toolStripButtonRTOUT.Size = new System.Drawing.Size(44, 48);
            this.toolStripButtonRTOUT.ToolTipText = "R/T Output";
            this.toolStripButtonRTOUT.Click += new System.EventHandler(this.toolStripButtonRTOUT_Click);
            //
            // toolStripButtonGNSS
            //
            this.toolStripButtonGNSS.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGNSS.Image = QUALABEX.Properties.Resources.GPS_b;
            this.toolStripButtonGNSS.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonGNSS.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonGNSS.Margin = new Padding(2, 1, 2, 1);
            this.toolStripButtonGNSS.Name = "toolStripButtonGNSS";
            this.toolStripButtonGNSS.Size = new System.Drawing.Size(44, 48);
            this.toolStripButtonGNSS.ToolTipText = "GNSS";
            this.toolStripButtonGNSS.Click += new System.EventHandler(this.toolStripButtonGNSS_Click);
            //
            // toolStripButtonRTCM
            // 
            this.toolStripButtonRTCM.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRTCM.Image = QUALABEX.Properties.Resources.correction_b;
            this.toolStripButtonRTCM.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonRTCM.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRTCM.Margin = new Padding(2, 1, 2, 1);
            this.toolStripButtonRTCM.Name = "toolStripButtonRTCM";
            this.toolStripButtonRTCM.Size = new System.Drawing.Size(44, 48);
            this.toolStripButtonRTCM.ToolTipText = "RTCM";
            this.toolStripButtonRTCM.Click += new System.EventHandler(this.toolStripButtonRTCM_Click);

            //
            // toolStripButtonSensors
            // 
            this.toolStripButtonSensors.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSensors.Image = QUALABEX.Properties.Resources.heave_b;
            this.toolStripButtonSensors.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonSensors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSensors.Margin = new Padding(2, 1, 2, 1);
            this.toolStripButtonSensors.Name = "toolStripButtonSensors";
            this.toolStripButtonSensors.Size = new System.Drawing.Size(44, 48);
            this.toolStripButtonSensors.ToolTipText = "Sensors";
            this.toolStripButtonSensors.Click += new System.EventHandler(this.toolStripButtonSensors_Click);

            //
            // toolStripButtonDisplay
            // 
            this.toolStripButtonDisplay.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDisplay.Image = QUALABEX.Properties.Resources.display_b;
            this.toolStripButtonDisplay.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonDisplay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDisplay.Margin = new Padding(2, 1, 2, 1);
            this.toolStripButtonDisplay.Name = "toolStripButtonDisplay";
            this.toolStripButtonDisplay.Size = new System.Drawing.Size(44, 48);
            this.toolStripButtonDisplay.ToolTipText = "Display";
            this.toolStripButtonDisplay.Click += new System.EventHandler(this.toolStripButtonDisplay_Click);

            //
            // toolStripButtonEcho_hf
            // 
            this.toolStripButtonEcho_hf.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEcho_hf.Image = QUALABEX.Properties.Resources.HF_echo_b;
            this.toolStripButtonEcho_hf.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonEcho_hf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEcho_hf.Margin = new Padding(2, 1, 2, 1);
            this.toolStripButtonEcho_hf.Name = "toolStripButtonEcho_hf";
            this.toolStripButtonEcho_hf.Size = new System.Drawing.Size(44, 48);
            this.toolStripButtonEcho_hf.ToolTipText = "Echogram HF";
            this.toolStripButtonEcho_hf.Click += new System.EventHandler(this.toolStripButtonEcho_hf_Click);

            //
            // toolStripButtonEcho_lf
            // 
            this.toolStripButtonEcho_lf.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEcho_lf.Image = QUALABEX.Properties.Resources.LF_echo_b;
            this.toolStripButtonEcho_lf.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonEcho_lf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEcho_lf.Margin = new Padding(2, 1, 2, 1);
            this.toolStripButtonEcho_lf.Name = "toolStripButtonEcho_lf";
            this.toolStripButtonEcho_lf.Size = new System.Drawing.Size(44, 48);
            this.toolStripButtonEcho_lf.ToolTipText = "Echogram LF";
            this.toolStripButtonEcho_lf.Click += new System.EventHandler(this.toolStripButtonEcho_lf_Click);
            //
            // toolStripButtonPosConsole
            //
            this.toolStripButtonPosConsole.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPosConsole.Image = QUALABEX.Properties.Resources.POS_b;
            this.toolStripButtonPosConsole.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonPosConsole.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPosConsole.Margin = new Padding(2, 1, 2, 1);
            this.toolStripButtonPosConsole.Name = "toolStripButtonPosConsole";
            this.toolStripButtonPosConsole.Size = new System.Drawing.Size(44, 48);
            this.toolStripButtonPosConsole.ToolTipText = "POS console";
            this.toolStripButtonPosConsole.Click += new System.EventHandler(this.toolStripButtonPosConsole_Click);
            //
            // toolStripButtonRawConsole
            // 
            this.toolStripButtonRawConsole.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRawConsole.Image = QUALABEX.Properties.Resources.RAW_b;
            this.toolStripButtonRawConsole.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonRawConsole.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRawConsole.Margin = new Padding(2, 1, 2, 1);
            this.toolStripButtonRawConsole.Name = "toolStripButtonRawConsole";
            this.toolStripButtonRawConsole.Size = new System.Drawing.Size(44, 48);
            this.toolStripButtonRawConsole.ToolTipText = "RAW GNSS console";
            this.toolStripButtonRawConsole.Click += new System.EventHandler(this.toolStripButtonRawConsole_Click);
            //
            // toolStripButtonInfo
            //             
            this.toolStripButtonInfo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonInfo.Image = QUALABEX.Properties.Resources.info_b;
            this.toolStripButtonInfo.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonInfo.Margin = new Padding(2, 1, 2, 1);
            this.toolStripButtonInfo.Name = "toolStripButtonInfo";
            this.toolStripButtonInfo.Size = new System.Drawing.Size(44, 48);
            this.toolStripButtonInfo.ToolTipText = "About";
            this.toolStripButtonInfo.Click += new System.EventHandler(this.toolStripButtonInfo_Click);
            //
            // toolStripButtonStatus
            //
            this.toolStripButtonStatus.AutoSize = false;            
            this.toolStripButtonStatus.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStatus.Image = QUALABEX.Properties.Resources.diag_b2_b;
            this.toolStripButtonStatus.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStatus.Margin = new Padding(2, 1, 2, 1);
            this.toolStripButtonStatus.Name = "toolStripButtonStatus";
            this.toolStripButtonStatus.Size = new System.Drawing.Size(44, 44);
            this.toolStripButtonStatus.ToolTipText = "Status";
            this.toolStripButtonStatus.Click += new System.EventHandler(this.toolStripButtonStatus_Click);
            //
            // toolStripButtonViewerToggle
            //
            this.toolStripButtonViewerToggle.Alignment = ToolStripItemAlignment.Right;                         
            this.toolStripButtonViewerToggle.Font = new System.Drawing.Font("Segoe UI", 8F);            
            this.toolStripButtonViewerToggle.Image = QUALABEX.Properties.Resources.toggle_off;
            this.toolStripButtonViewerToggle.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripButtonViewerToggle.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonViewerToggle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonViewerToggle.Margin = new Padding(2, 0, 2, 1);
            this.toolStripButtonViewerToggle.Name = "toolStripButtonViewerToggle";
            this.toolStripButtonViewerToggle.Size = new System.Drawing.Size(79, 49);
            this.toolStripButtonViewerToggle.Text = "Viewer Mode";            
            this.toolStripButtonViewerToggle.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolStripButtonViewerToggle.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonViewerToggle.Click += new System.EventHandler(this.toolStripButtonViewerToggle_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            //
            // timer2
            //
            this.timer2.Enabled = true;
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(824, 511);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip);           
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "main_parent";
            this.Text = "MIRAZO Connect v2.1.5 © CEE BridaRel";
            this.Activated += new System.EventHandler(this.main_parent_Activated);
            this.FormClosing += new FormClosingEventHandler(this.main_parent_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.main_parent_FormClosed);
            this.Load += new System.EventHandler(this.main_parent_Load);

            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    
    }
}
