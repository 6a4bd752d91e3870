using System.Drawing;
namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    partial class AtcDetailsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            LblCallsign = new System.Windows.Forms.Label();
            LblRealName = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            LblRating = new System.Windows.Forms.Label();
            LblPositionName = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            LblCountry = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            LblFir = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            LblAirport = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            LblTimeOnline = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            TxtAtis = new System.Windows.Forms.TextBox();
            label8 = new System.Windows.Forms.Label();
            LblServer = new System.Windows.Forms.Label();
            BtnClose = new System.Windows.Forms.Button();
            label9 = new System.Windows.Forms.Label();
            LblFrequency = new System.Windows.Forms.Label();
            BtnShowOnMap = new System.Windows.Forms.Button();
            BtnViewStats = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // LblCallsign
            // 
            LblCallsign.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LblCallsign.ForeColor = System.Drawing.Color.Blue;
            LblCallsign.Location = new System.Drawing.Point(3, 7);
            LblCallsign.Name = "LblCallsign";
            LblCallsign.Size = new System.Drawing.Size(335, 20);
            LblCallsign.TabIndex = 0;
            LblCallsign.Text = "MKE_APP";
            LblCallsign.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LblRealName
            // 
            LblRealName.AutoSize = true;
            LblRealName.Location = new System.Drawing.Point(81, 84);
            LblRealName.Name = "LblRealName";
            LblRealName.Size = new System.Drawing.Size(69, 13);
            LblRealName.TabIndex = 5;
            LblRealName.Text = "BelnoBex";
            // 
            // label1
            // 
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new System.Drawing.Point(3, 84);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(80, 13);
            label1.TabIndex = 4;
            label1.Text = "Name:";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new System.Drawing.Point(3, 103);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(80, 13);
            label2.TabIndex = 6;
            label2.Text = "Rating:";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblRating
            // 
            LblRating.AutoSize = true;
            LblRating.Location = new System.Drawing.Point(81, 103);
            LblRating.Name = "LblRating";
            LblRating.Size = new System.Drawing.Size(20, 13);
            LblRating.TabIndex = 7;
            LblRating.Text = "C3";
            // 
            // LblPositionName
            // 
            LblPositionName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            LblPositionName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LblPositionName.Location = new System.Drawing.Point(2, 31);
            LblPositionName.Name = "LblPositionName";
            LblPositionName.Size = new System.Drawing.Size(336, 13);
            LblPositionName.TabIndex = 1;
            LblPositionName.Text = "Milwaukee General Mitchell Intl WI Approach";
            LblPositionName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label3.Location = new System.Drawing.Point(3, 123);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(80, 13);
            label3.TabIndex = 8;
            label3.Text = "Country:";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblCountry
            // 
            LblCountry.AutoSize = true;
            LblCountry.Location = new System.Drawing.Point(81, 123);
            LblCountry.Name = "LblCountry";
            LblCountry.Size = new System.Drawing.Size(29, 13);
            LblCountry.TabIndex = 9;
            LblCountry.Text = "USA";
            // 
            // label4
            // 
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label4.Location = new System.Drawing.Point(3, 144);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(80, 13);
            label4.TabIndex = 10;
            label4.Text = "FIR/ARTCC:";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblFir
            // 
            LblFir.AutoSize = true;
            LblFir.Location = new System.Drawing.Point(81, 144);
            LblFir.Name = "LblFir";
            LblFir.Size = new System.Drawing.Size(81, 13);
            LblFir.TabIndex = 11;
            LblFir.Text = "KZBW - Boston";
            // 
            // label5
            // 
            label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label5.Location = new System.Drawing.Point(3, 165);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(80, 13);
            label5.TabIndex = 12;
            label5.Text = "Airport:";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblAirport
            // 
            LblAirport.AutoSize = true;
            LblAirport.Location = new System.Drawing.Point(81, 165);
            LblAirport.Name = "LblAirport";
            LblAirport.Size = new System.Drawing.Size(209, 13);
            LblAirport.TabIndex = 13;
            LblAirport.Text = "KBOS - Milwaukee General Mitchell Intl WI";
            // 
            // label6
            // 
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label6.Location = new System.Drawing.Point(3, 187);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(80, 13);
            label6.TabIndex = 14;
            label6.Text = "Time Online:";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblTimeOnline
            // 
            LblTimeOnline.AutoSize = true;
            LblTimeOnline.Location = new System.Drawing.Point(81, 187);
            LblTimeOnline.Name = "LblTimeOnline";
            LblTimeOnline.Size = new System.Drawing.Size(34, 13);
            LblTimeOnline.TabIndex = 15;
            LblTimeOnline.Text = "03:34";
            // 
            // label7
            // 
            label7.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            label7.AutoSize = true;
            label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label7.Location = new System.Drawing.Point(6, 235);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(133, 13);
            label7.TabIndex = 18;
            label7.Text = "Controller Info / ATIS:";
            // 
            // TxtAtis
            // 
            TxtAtis.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            TxtAtis.Location = new System.Drawing.Point(8, 252);
            TxtAtis.Multiline = true;
            TxtAtis.Name = "TxtAtis";
            TxtAtis.ReadOnly = true;
            TxtAtis.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            TxtAtis.Size = new System.Drawing.Size(324, 130);
            TxtAtis.TabIndex = 19;
            TxtAtis.WordWrap = false;
            // 
            // label8
            // 
            label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label8.Location = new System.Drawing.Point(3, 208);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(80, 13);
            label8.TabIndex = 16;
            label8.Text = "Server:";
            label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblServer
            // 
            LblServer.AutoSize = true;
            LblServer.Location = new System.Drawing.Point(81, 208);
            LblServer.Name = "LblServer";
            LblServer.Size = new System.Drawing.Size(45, 13);
            LblServer.TabIndex = 17;
            LblServer.Text = "USA-S3";
            // 
            // BtnClose
            // 
            BtnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            BtnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            BtnClose.Location = new System.Drawing.Point(228, 388);
            BtnClose.Name = "BtnClose";
            BtnClose.Size = new System.Drawing.Size(104, 25);
            BtnClose.TabIndex = 22;
            BtnClose.Text = "Close";
            BtnClose.UseVisualStyleBackColor = true;
            BtnClose.Click += BtnClose_Click;
            // 
            // label9
            // 
            label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label9.Location = new System.Drawing.Point(3, 65);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(80, 13);
            label9.TabIndex = 2;
            label9.Text = "Frequency:";
            label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblFrequency
            // 
            LblFrequency.AutoSize = true;
            LblFrequency.Location = new System.Drawing.Point(81, 65);
            LblFrequency.Name = "LblFrequency";
            LblFrequency.Size = new System.Drawing.Size(46, 13);
            LblFrequency.TabIndex = 3;
            LblFrequency.Text = "128.800";
            // 
            // BtnShowOnMap
            // 
            BtnShowOnMap.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            BtnShowOnMap.Location = new System.Drawing.Point(8, 388);
            BtnShowOnMap.Name = "BtnShowOnMap";
            BtnShowOnMap.Size = new System.Drawing.Size(104, 25);
            BtnShowOnMap.TabIndex = 20;
            BtnShowOnMap.Text = "Show On Map";
            BtnShowOnMap.UseVisualStyleBackColor = true;
            BtnShowOnMap.Click += BtnShowOnMap_Click;
            // 
            // BtnViewStats
            // 
            BtnViewStats.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            BtnViewStats.Location = new System.Drawing.Point(118, 388);
            BtnViewStats.Name = "BtnViewStats";
            BtnViewStats.Size = new System.Drawing.Size(104, 25);
            BtnViewStats.TabIndex = 21;
            BtnViewStats.Text = "View Stats";
            BtnViewStats.UseVisualStyleBackColor = true;
            BtnViewStats.Click += BtnViewStats_Click;
            // 
            // AtcDetailsForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = BtnClose;
            ClientSize = new System.Drawing.Size(340, 422);
            Controls.Add(BtnViewStats);
            Controls.Add(BtnShowOnMap);
            Controls.Add(label9);
            Controls.Add(LblFrequency);
            Controls.Add(BtnClose);
            Controls.Add(label8);
            Controls.Add(LblServer);
            Controls.Add(TxtAtis);
            Controls.Add(label7);
            Controls.Add(label6);
            Controls.Add(LblTimeOnline);
            Controls.Add(label5);
            Controls.Add(LblAirport);
            Controls.Add(label4);
            Controls.Add(LblFir);
            Controls.Add(label3);
            Controls.Add(LblCountry);
            Controls.Add(LblPositionName);
            Controls.Add(label2);
            Controls.Add(LblRating);
            Controls.Add(label1);
            Controls.Add(LblRealName);
            Controls.Add(LblCallsign);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AtcDetailsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "ATC Details";
            FormClosing += AtcDetailsForm_FormClosing;
            Load += AtcDetailsForm_Load;
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LblCallsign;
        private System.Windows.Forms.Label LblRealName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label LblRating;
        private System.Windows.Forms.Label LblPositionName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label LblCountry;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label LblFir;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label LblAirport;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label LblTimeOnline;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox TxtAtis;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label LblServer;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label LblFrequency;
        private System.Windows.Forms.Button BtnShowOnMap;
        private System.Windows.Forms.Button BtnViewStats;
    }
}
