namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    partial class RefreshErrorForm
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
            LblHeading = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            LblServer = new System.Windows.Forms.Label();
            TxtDetails = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            BtnClose = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // LblHeading
            // 
            LblHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LblHeading.ForeColor = System.Drawing.Color.Red;
            LblHeading.Location = new System.Drawing.Point(8, 8);
            LblHeading.Name = "LblHeading";
            LblHeading.Size = new System.Drawing.Size(324, 20);
            LblHeading.TabIndex = 0;
            LblHeading.Text = "The data could not be downloaded.";
            // 
            // label1
            // 
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new System.Drawing.Point(8, 36);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(50, 13);
            label1.TabIndex = 1;
            label1.Text = "Server:";
            // 
            // LblServer
            // 
            LblServer.AutoSize = true;
            LblServer.Location = new System.Drawing.Point(60, 36);
            LblServer.Name = "LblServer";
            LblServer.Size = new System.Drawing.Size(45, 13);
            LblServer.TabIndex = 2;
            LblServer.Text = "USA-S3";
            // 
            // TxtDetails
            // 
            TxtDetails.Location = new System.Drawing.Point(8, 58);
            TxtDetails.Multiline = true;
            TxtDetails.Name = "TxtDetails";
            TxtDetails.ReadOnly = true;
            TxtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            TxtDetails.Size = new System.Drawing.Size(324, 70);
            TxtDetails.TabIndex = 3;
            TxtDetails.TabStop = false;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(8, 136);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(214, 26);
            label2.TabIndex = 4;
            label2.Text = "The data shown stays as it was until the next refresh.";
            // 
            // BtnClose
            // 
            BtnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            BtnClose.Location = new System.Drawing.Point(228, 136);
            BtnClose.Name = "BtnClose";
            BtnClose.Size = new System.Drawing.Size(104, 25);
            BtnClose.TabIndex = 5;
            BtnClose.Text = "Close";
            BtnClose.UseVisualStyleBackColor = true;
            // 
            // RefreshErrorForm
            // 
            AcceptButton = BtnClose;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = BtnClose;
            ClientSize = new System.Drawing.Size(340, 170);
            Controls.Add(BtnClose);
            Controls.Add(label2);
            Controls.Add(TxtDetails);
            Controls.Add(LblServer);
            Controls.Add(label1);
            Controls.Add(LblHeading);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RefreshErrorForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Data Refresh Error";
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LblHeading;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LblServer;
        private System.Windows.Forms.TextBox TxtDetails;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button BtnClose;
    }
}
