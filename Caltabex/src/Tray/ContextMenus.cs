/*
 * Builds the tray icon's two-item context menu and opens the settings or about dialog from it.
 * Settings opens only after Protector.Check passes and while no settings form is open. The static
 * SettingsForm.Opened flag is shared with the tray icon's left click.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Caltabex.Forms;
using Caltabex.Guardant;
using Caltabex.Tray;
using Caltabex.Properties;

namespace Caltabex.Tray
{
    class ContextMenus
    {
        public ContextMenuStrip Create()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = "Настройки";
            item.Click += new EventHandler(Explorer_Click);
            item.Image = Resources.Explorer;
            menu.Items.Add(item);
            item = new ToolStripMenuItem();
            item.Text = "О программе";
            item.Click += new EventHandler(About_Click);
            item.Image = Resources.About;
            menu.Items.Add(item);  

            return menu;
        } 

        private void Explorer_Click(object sender, EventArgs e)
        {
            if (!Protector.Check())
                return;

            if (SettingsForm.Opened)
                return;

            using (var settingsForm = new SettingsForm())
            {
                SettingsForm.Opened = true;
                settingsForm.ShowDialog();
            }
        }
        /// <summary>
        /// Blocks a second About box while one is shown; ShowDialog returns only when the box
        /// closes, so the flag resets then.
        /// </summary>
        bool isAboutLoaded;

        private void About_Click(object sender, EventArgs e)
        {
            if (!isAboutLoaded)
            {
                isAboutLoaded = true;
                new AboutBox().ShowDialog();
                isAboutLoaded = false;
            }
        }
    }
}
