/*
 * Settings window that shows whether the protection key is present and loads the encrypted data
 * file. While shown it is kept in a static field, so the static Send methods can rewrite its
 * status label from anywhere. Closing clears that field and the Opened flag. The load button
 * passes the .ars path beside the executable to a password dialog and reports that dialog's
 * result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Caltabex.Forms.DescryptFile;

namespace Caltabex.Forms
{
    public class SettingsForm : Form
    {
        /// <summary>
        /// Set by the callers before ShowDialog; cleared when the window closes.
        /// </summary>
        public static bool Opened;
        /// <summary>
        /// Set on Load and cleared on FormClosed. While it is null, the Send methods do nothing.
        /// </summary>
        private static SettingsForm _opened;
        private IContainer components;
        private Label lbLicence;
        private Button btLoad;

        public SettingsForm()
        {
            InitializeComponent();
        }

        public static void SendSLostLicence()
        {
            if (_opened != null) _opened.lbLicence.Text = "Ключ защиты потерян";
        }

        public static void SendSFindLicence()
        {
            if (_opened != null) _opened.lbLicence.Text = "Ключ защиты найден";
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            _opened = this;
        }

        private void SettingsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            _opened = null;
            // Callers set Opened themselves before showing the form; only this handler resets it.
            Opened = false;
        }

        private void btLoad_Click(object sender, EventArgs e)
        {
            using (var passwordForm = new PasswordForm(Path.Combine(Application.StartupPath, "Caltabex.ars")))
            {
                // Any result other than OK, including cancelling, is reported as a file that does
                // not match the code.
                if (passwordForm.ShowDialog(this) == DialogResult.OK)
                    MessageBox.Show(this, "Файл данных загружен.", Text);
                else
                    MessageBox.Show(this, "Файл не подходит к коду.", Text);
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
            lbLicence = new Label();
            btLoad = new Button();
            SuspendLayout();

            lbLicence.AutoSize = true;
            lbLicence.Location = new Point(12, 12);
            lbLicence.Name = "lbLicence";
            lbLicence.TabIndex = 0;
            lbLicence.Text = "Ключ защиты найден";

            btLoad.Location = new Point(12, 38);
            btLoad.Name = "btLoad";
            btLoad.Size = new Size(200, 23);
            btLoad.TabIndex = 1;
            btLoad.Text = "Загрузить файл данных";
            btLoad.UseVisualStyleBackColor = true;
            btLoad.Click += new EventHandler(btLoad_Click);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(224, 73);
            Controls.Add(btLoad);
            Controls.Add(lbLicence);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingsForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Настройки";
            Load += new EventHandler(SettingsForm_Load);
            FormClosed += new FormClosedEventHandler(SettingsForm_FormClosed);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
