namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    partial class MetarForm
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
            label1 = new System.Windows.Forms.Label();
            TxtCodes = new System.Windows.Forms.TextBox();
            BtnGet = new System.Windows.Forms.Button();
            TxtMetar = new System.Windows.Forms.TextBox();
            BtnClose = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new System.Drawing.Point(3, 11);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(60, 13);
            label1.TabIndex = 0;
            label1.Text = "Stations:";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TxtCodes
            // 
            TxtCodes.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            TxtCodes.Location = new System.Drawing.Point(66, 8);
            TxtCodes.Name = "TxtCodes";
            TxtCodes.Size = new System.Drawing.Size(376, 20);
            TxtCodes.TabIndex = 1;
            // 
            // BtnGet
            // 
            BtnGet.Location = new System.Drawing.Point(448, 6);
            BtnGet.Name = "BtnGet";
            BtnGet.Size = new System.Drawing.Size(80, 23);
            BtnGet.TabIndex = 2;
            BtnGet.Text = "Get METAR";
            BtnGet.UseVisualStyleBackColor = true;
            BtnGet.Click += BtnGet_Click;
            // 
            // TxtMetar
            // 
            TxtMetar.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            TxtMetar.Location = new System.Drawing.Point(8, 36);
            TxtMetar.Multiline = true;
            TxtMetar.Name = "TxtMetar";
            TxtMetar.ReadOnly = true;
            TxtMetar.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            TxtMetar.Size = new System.Drawing.Size(520, 150);
            TxtMetar.TabIndex = 3;
            TxtMetar.WordWrap = false;
            // 
            // BtnClose
            // 
            BtnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            BtnClose.Location = new System.Drawing.Point(424, 192);
            BtnClose.Name = "BtnClose";
            BtnClose.Size = new System.Drawing.Size(104, 25);
            BtnClose.TabIndex = 4;
            BtnClose.Text = "Close";
            BtnClose.UseVisualStyleBackColor = true;
            BtnClose.Click += BtnClose_Click;
            // 
            // MetarForm
            // 
            AcceptButton = BtnGet;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = BtnClose;
            ClientSize = new System.Drawing.Size(536, 225);
            Controls.Add(BtnClose);
            Controls.Add(TxtMetar);
            Controls.Add(BtnGet);
            Controls.Add(TxtCodes);
            Controls.Add(label1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MetarForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "METAR";
            FormClosing += MetarForm_FormClosing;
            Load += MetarForm_Load;
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TxtCodes;
        private System.Windows.Forms.Button BtnGet;
        private System.Windows.Forms.TextBox TxtMetar;
        private System.Windows.Forms.Button BtnClose;
    }
}
