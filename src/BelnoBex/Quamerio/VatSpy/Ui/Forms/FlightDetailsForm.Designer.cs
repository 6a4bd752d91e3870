namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    partial class FlightDetailsForm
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
            label1 = new System.Windows.Forms.Label();
            LblRealName = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            LblRating = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            LblAircraft = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            LblDeparture = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            LblDestination = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            LblPosition = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            LblEta = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            LblTimeOnline = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            LblServer = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            TxtRoute = new System.Windows.Forms.TextBox();
            BtnShowOnMap = new System.Windows.Forms.Button();
            BtnViewStats = new System.Windows.Forms.Button();
            BtnClose = new System.Windows.Forms.Button();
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
            LblCallsign.Text = "AAL123";
            LblCallsign.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new System.Drawing.Point(3, 40);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(80, 13);
            label1.TabIndex = 1;
            label1.Text = "Name:";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblRealName
            // 
            LblRealName.AutoSize = true;
            LblRealName.Location = new System.Drawing.Point(81, 40);
            LblRealName.Name = "LblRealName";
            LblRealName.Size = new System.Drawing.Size(45, 13);
            LblRealName.TabIndex = 2;
            LblRealName.Text = "BelnoBex (1234567)";
            // 
            // label2
            // 
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new System.Drawing.Point(3, 60);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(80, 13);
            label2.TabIndex = 3;
            label2.Text = "Rating:";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblRating
            // 
            LblRating.AutoSize = true;
            LblRating.Location = new System.Drawing.Point(81, 60);
            LblRating.Name = "LblRating";
            LblRating.Size = new System.Drawing.Size(45, 13);
            LblRating.TabIndex = 4;
            LblRating.Text = "Private Pilot";
            // 
            // label3
            // 
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label3.Location = new System.Drawing.Point(3, 80);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(80, 13);
            label3.TabIndex = 5;
            label3.Text = "Aircraft:";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblAircraft
            // 
            LblAircraft.AutoSize = true;
            LblAircraft.Location = new System.Drawing.Point(81, 80);
            LblAircraft.Name = "LblAircraft";
            LblAircraft.Size = new System.Drawing.Size(45, 13);
            LblAircraft.TabIndex = 6;
            LblAircraft.Text = "B738";
            // 
            // label4
            // 
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label4.Location = new System.Drawing.Point(3, 100);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(80, 13);
            label4.TabIndex = 7;
            label4.Text = "Departure:";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblDeparture
            // 
            LblDeparture.AutoSize = true;
            LblDeparture.Location = new System.Drawing.Point(81, 100);
            LblDeparture.Name = "LblDeparture";
            LblDeparture.Size = new System.Drawing.Size(45, 13);
            LblDeparture.TabIndex = 8;
            LblDeparture.Text = "KBOS - General Edward Lawrence Logan Intl - USA";
            // 
            // label5
            // 
            label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label5.Location = new System.Drawing.Point(3, 120);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(80, 13);
            label5.TabIndex = 9;
            label5.Text = "Destination:";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblDestination
            // 
            LblDestination.AutoSize = true;
            LblDestination.Location = new System.Drawing.Point(81, 120);
            LblDestination.Name = "LblDestination";
            LblDestination.Size = new System.Drawing.Size(45, 13);
            LblDestination.TabIndex = 10;
            LblDestination.Text = "EGLL - Heathrow - United Kingdom";
            // 
            // label6
            // 
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label6.Location = new System.Drawing.Point(3, 140);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(80, 13);
            label6.TabIndex = 11;
            label6.Text = "Position:";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblPosition
            // 
            LblPosition.AutoSize = true;
            LblPosition.Location = new System.Drawing.Point(81, 140);
            LblPosition.Name = "LblPosition";
            LblPosition.Size = new System.Drawing.Size(45, 13);
            LblPosition.TabIndex = 12;
            LblPosition.Text = "N42.364 W071.005, 35000 ft, 450 kts, heading 270";
            // 
            // label7
            // 
            label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label7.Location = new System.Drawing.Point(3, 160);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(80, 13);
            label7.TabIndex = 13;
            label7.Text = "ETA / Status:";
            label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblEta
            // 
            LblEta.AutoSize = true;
            LblEta.Location = new System.Drawing.Point(81, 160);
            LblEta.Name = "LblEta";
            LblEta.Size = new System.Drawing.Size(45, 13);
            LblEta.TabIndex = 14;
            LblEta.Text = "18:45 Z";
            // 
            // label8
            // 
            label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label8.Location = new System.Drawing.Point(3, 180);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(80, 13);
            label8.TabIndex = 15;
            label8.Text = "Time Online:";
            label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblTimeOnline
            // 
            LblTimeOnline.AutoSize = true;
            LblTimeOnline.Location = new System.Drawing.Point(81, 180);
            LblTimeOnline.Name = "LblTimeOnline";
            LblTimeOnline.Size = new System.Drawing.Size(45, 13);
            LblTimeOnline.TabIndex = 16;
            LblTimeOnline.Text = "03:34";
            // 
            // label9
            // 
            label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label9.Location = new System.Drawing.Point(3, 200);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(80, 13);
            label9.TabIndex = 17;
            label9.Text = "Server:";
            label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblServer
            // 
            LblServer.AutoSize = true;
            LblServer.Location = new System.Drawing.Point(81, 200);
            LblServer.Name = "LblServer";
            LblServer.Size = new System.Drawing.Size(45, 13);
            LblServer.TabIndex = 18;
            LblServer.Text = "USA-S3";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label10.Location = new System.Drawing.Point(6, 224);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(44, 13);
            label10.TabIndex = 19;
            label10.Text = "Route:";
            // 
            // TxtRoute
            // 
            TxtRoute.Location = new System.Drawing.Point(8, 241);
            TxtRoute.Multiline = true;
            TxtRoute.Name = "TxtRoute";
            TxtRoute.ReadOnly = true;
            TxtRoute.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            TxtRoute.Size = new System.Drawing.Size(324, 80);
            TxtRoute.TabIndex = 20;
            // 
            // BtnShowOnMap
            // 
            BtnShowOnMap.Location = new System.Drawing.Point(8, 327);
            BtnShowOnMap.Name = "BtnShowOnMap";
            BtnShowOnMap.Size = new System.Drawing.Size(104, 25);
            BtnShowOnMap.TabIndex = 21;
            BtnShowOnMap.Text = "Show On Map";
            BtnShowOnMap.UseVisualStyleBackColor = true;
            BtnShowOnMap.Click += BtnShowOnMap_Click;
            // 
            // BtnViewStats
            // 
            BtnViewStats.Location = new System.Drawing.Point(118, 327);
            BtnViewStats.Name = "BtnViewStats";
            BtnViewStats.Size = new System.Drawing.Size(104, 25);
            BtnViewStats.TabIndex = 22;
            BtnViewStats.Text = "View Stats";
            BtnViewStats.UseVisualStyleBackColor = true;
            BtnViewStats.Click += BtnViewStats_Click;
            // 
            // BtnClose
            // 
            BtnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            BtnClose.Location = new System.Drawing.Point(228, 327);
            BtnClose.Name = "BtnClose";
            BtnClose.Size = new System.Drawing.Size(104, 25);
            BtnClose.TabIndex = 23;
            BtnClose.Text = "Close";
            BtnClose.UseVisualStyleBackColor = true;
            BtnClose.Click += BtnClose_Click;
            // 
            // FlightDetailsForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = BtnClose;
            ClientSize = new System.Drawing.Size(340, 361);
            Controls.Add(BtnClose);
            Controls.Add(BtnViewStats);
            Controls.Add(BtnShowOnMap);
            Controls.Add(TxtRoute);
            Controls.Add(label10);
            Controls.Add(LblServer);
            Controls.Add(label9);
            Controls.Add(LblTimeOnline);
            Controls.Add(label8);
            Controls.Add(LblEta);
            Controls.Add(label7);
            Controls.Add(LblPosition);
            Controls.Add(label6);
            Controls.Add(LblDestination);
            Controls.Add(label5);
            Controls.Add(LblDeparture);
            Controls.Add(label4);
            Controls.Add(LblAircraft);
            Controls.Add(label3);
            Controls.Add(LblRating);
            Controls.Add(label2);
            Controls.Add(LblRealName);
            Controls.Add(label1);
            Controls.Add(LblCallsign);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FlightDetailsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Flight Details";
            FormClosing += FlightDetailsForm_FormClosing;
            Load += FlightDetailsForm_Load;
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LblCallsign;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LblRealName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label LblRating;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label LblAircraft;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label LblDeparture;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label LblDestination;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label LblPosition;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label LblEta;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label LblTimeOnline;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label LblServer;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox TxtRoute;
        private System.Windows.Forms.Button BtnShowOnMap;
        private System.Windows.Forms.Button BtnViewStats;
        private System.Windows.Forms.Button BtnClose;
    }
}
