/*
 * Shows a 14-character code and lets the user pick a Caltabex server file, which is accepted only
 * if it contains that code in transformed form. The code is generated once from forPorol using
 * cryptographic randomness and persisted in settings until a file is accepted. DecryptString maps
 * the code through forPorol and reverses it. On a match, the form copies the file to the
 * constructor's path and closes with OK; otherwise it closes with Abort.
 */
using Caltabex.Properties;
using RemoteInterface.Server;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.IO;

namespace Caltabex.Forms.DescryptFile
{
    public class PasswordForm : Form
    {
        /// <summary>
        /// Destination the accepted file is copied over, replacing any existing file.
        /// </summary>
        readonly string _path;
        private IContainer components;
        private TextBox tbPassword;
        private Label label1;
        private Button button1;
        private OpenFileDialog openFile;

        public PasswordForm(string path)
        {
            _path = path;
            InitializeComponent();
        }

        /// <summary>
        /// Generated for every instance, but replaced in MainForm_Load when settings already hold a
        /// code.
        /// </summary>
        private string Msg = GetRandomText();
        private static Random _random = new Random();
        private static string forPorol = "0A912345678TBD9WDBDK30A91234567WBD9THKWB560A91237D5675670A91239THDBD9THKFZ0A9123VA9DFZVDFZVDVXZXVDFFZVDFZVZVDVXZDFX3TBZV3TBMDFXZDFXZDFV0A912334DFMDFXZ0A9123XZ56MDFX0A9123NMDFXZ";

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Saving the new code keeps the same code across restarts until a file is accepted.
            if (Settings.Default.Password == string.Empty)
            {
                tbPassword.AppendText(Msg);
                Settings.Default.Password = Msg;
                Settings.Default.Save();
            }
            else
            {
                tbPassword.AppendText(Settings.Default.Password);
                Msg = Settings.Default.Password;
            }
        }
        private static string GetRandomText()
        {
            var text = string.Empty;
            // Builds the pattern XXXX-XXXX-XXXX, with dashes where the text already has 4 and 9
            // characters.
            while (text.Length < 14)
            {
                if (text.Length == 4 || text.Length == 9) text += "-";
                else text += forPorol[NextIndex(forPorol.Length)].ToString();
            }

            return text;
        }

        private static int NextIndex(int max)
        {
            var bytes = new byte[4];
            using (var rng = new RNGCryptoServiceProvider())
            {
                // Rejection sampling keeps the modulo uniform: for max 10, uint.MaxValue % 10 is
                // 5, so limit is 4294967290 and the six values above it are redrawn.
                uint limit = uint.MaxValue - uint.MaxValue % (uint)max;
                uint value;
                do
                {
                    rng.GetBytes(bytes);
                    value = BitConverter.ToUInt32(bytes, 0);
                } while (value >= limit);
                return (int)(value % (uint)max);
            }
        }

        public static string DecryptString(string _message)
        {
            var text = string.Empty;
            var message = _message;
            foreach (var str in message)
            {
                // The input character at this position, the dash in a generated code, is consumed
                // without being mapped.
                if (text.Length == 4 || text.Length == 9) text += "-";
                else
                {
                    // The character code (for 'A', 65) indexes forPorol, and Convert.ToByte throws
                    // for codes above 255.
                    byte rx = Convert.ToByte(str);
                    int ry = int.Parse(rx.ToString());
                    text += forPorol[ry];
                }
            }
            var arrText = text.ToCharArray();
            Array.Reverse(arrText);
            text = new string(arrText);
            return text;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                if (openFile.ShowDialog(this) != DialogResult.OK) return;
                var caltabexData = new ToolsLibrary.CaltabexData();
                DataCrypt.ReadXml(caltabexData, openFile.FileName);

                // Clearing the stored code on success makes the next load generate a new one.
                if (caltabexData.Protect.Count(item => item.PASSWORD == DecryptString(Msg)) > 0)
                {
                    Settings.Default.Password = string.Empty;
                    Settings.Default.Save();
                    File.Copy(openFile.FileName, _path, true);
                    DialogResult = DialogResult.OK;
                }
                else DialogResult = DialogResult.Abort;
            }
            catch
            {
                // Any failure, including an unreadable file or failed copy, closes with Abort.
                DialogResult = DialogResult.Abort;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tbPassword = new TextBox();
            label1 = new Label();
            button1 = new Button();
            openFile = new OpenFileDialog();
            SuspendLayout();

            tbPassword.Location = new Point(69, 12);
            tbPassword.Name = "tbPassword";
            tbPassword.Size = new Size(132, 20);
            tbPassword.TabIndex = 0;

            label1.AutoSize = true;
            label1.Location = new Point(16, 12);
            label1.Name = "label1";
            label1.Size = new Size(29, 13);
            label1.TabIndex = 4;
            label1.Text = "Код:";

            button1.Location = new Point(19, 38);
            button1.Name = "button1";
            button1.Size = new Size(182, 20);
            button1.TabIndex = 5;
            button1.Text = "Открыть файл";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);

            openFile.Filter = "Caltabex Server files (*.ars)|*.ars|All files (*.*)|*.*";

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(213, 66);
            Controls.Add(button1);
            Controls.Add(label1);
            Controls.Add(tbPassword);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PasswordForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Load += new EventHandler(MainForm_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
