namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    partial class InputBox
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
            LblPrompt = new System.Windows.Forms.Label();
            TxtResponse = new System.Windows.Forms.TextBox();
            BtnOk = new System.Windows.Forms.Button();
            BtnCancel = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // LblPrompt
            // 
            LblPrompt.Location = new System.Drawing.Point(8, 8);
            LblPrompt.Name = "LblPrompt";
            LblPrompt.Size = new System.Drawing.Size(300, 30);
            LblPrompt.TabIndex = 0;
            LblPrompt.Text = "Prompt";
            // 
            // TxtResponse
            // 
            TxtResponse.Location = new System.Drawing.Point(8, 42);
            TxtResponse.MaxLength = 50;
            TxtResponse.Name = "TxtResponse";
            TxtResponse.Size = new System.Drawing.Size(300, 20);
            TxtResponse.TabIndex = 1;
            // 
            // BtnOk
            // 
            BtnOk.Location = new System.Drawing.Point(152, 72);
            BtnOk.Name = "BtnOk";
            BtnOk.Size = new System.Drawing.Size(75, 25);
            BtnOk.TabIndex = 2;
            BtnOk.Text = "OK";
            BtnOk.UseVisualStyleBackColor = true;
            BtnOk.Click += BtnOk_Click;
            // 
            // BtnCancel
            // 
            BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            BtnCancel.Location = new System.Drawing.Point(233, 72);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Size = new System.Drawing.Size(75, 25);
            BtnCancel.TabIndex = 3;
            BtnCancel.Text = "Cancel";
            BtnCancel.UseVisualStyleBackColor = true;
            // 
            // InputBox
            // 
            AcceptButton = BtnOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = BtnCancel;
            ClientSize = new System.Drawing.Size(316, 105);
            Controls.Add(BtnCancel);
            Controls.Add(BtnOk);
            Controls.Add(TxtResponse);
            Controls.Add(LblPrompt);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InputBox";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "InputBox";
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LblPrompt;
        private System.Windows.Forms.TextBox TxtResponse;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Button BtnCancel;
    }
}
