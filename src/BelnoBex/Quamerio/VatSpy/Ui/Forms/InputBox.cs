using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    /// <summary>
    /// Asks for one line of text. OK with text that does not match the pattern shows the message
    /// and keeps the box open; OK with nothing entered returns an empty Response.
    /// </summary>
    public partial class InputBox : Form
    {
        readonly string mPattern;
        readonly string mMessage;

        public InputBox(string prompt, string title, string pattern, string message)
        {
            mPattern = pattern;
            mMessage = message;

            InitializeComponent();

            Text = title;
            LblPrompt.Text = prompt;
        }

        public string Response { get; private set; } = "";

        private void BtnOk_Click(object sender, EventArgs e)
        {
            string response = TxtResponse.Text.Trim();

            if (response != "" && !Regex.IsMatch(response, mPattern))
            {
                MessageBox.Show(this, mMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                TxtResponse.SelectAll();
                TxtResponse.Focus();
                return;
            }

            Response = response;
            // Set only for accepted input: under Mono, giving a modal form a DialogResult starts
            // closing it at once, and a later None does not stop that.
            DialogResult = DialogResult.OK;
        }
    }
}
