/*
 * Owns the tray icon and wires it to the licence polling. Display authorises the app in the
 * firewall, starts the periodic check, subscribes to its events, then shows the icon and attaches
 * the menu. A found licence restores the normal icon; a lost one shows the error icon and appends
 * a restart item. Restart relaunches elevated when the process lacks administrator rights. Dispose
 * hides the icon before releasing it.
 */
using System;
using System.Windows.Forms;
using Caltabex.Forms;
using System.Diagnostics;
using System.Security.Principal;
using Caltabex.Guardant;
using Caltabex.Tray;
using Caltabex.Properties;

namespace Caltabex.TrayApp
{
    public class ProcessIcon : IDisposable
    {
        private NotifyIcon notifyIcon;
        public static System.Threading.Thread m_thread;
        public ProcessIcon()
        {
            notifyIcon = new NotifyIcon();
        }

        public void Display()
        {  
            CaltabexServer.FirewallManager.AuthorizeThisApplication();
        
            GuardantCheck.StartCheck();
            // Both handlers act only once Protector.Started is true; ticks before that leave the
            // icon and menu unchanged.
            GuardantCheck.FindLicence += () =>
            {
                if (Protector.Started)
                {
                    SettingsForm.SendSFindLicence();
                    notifyIcon.Icon = Caltabex.Properties.Resources.cydato;
                }
            };
            GuardantCheck.LostLicence += () =>
            {
                if (Protector.Started)
                {
                    SettingsForm.SendSLostLicence();
                    // The menu from ContextMenus starts with two items, so a count above two means
                    // the restart item was already added, which keeps repeated lost ticks from
                    // adding it again. The menu is set at the end of Display, before the first
                    // tick a minute later.
                    if (notifyIcon.ContextMenuStrip.Items.Count > 2)
                        return;
                    ToolStripMenuItem itemRestart = new ToolStripMenuItem();
                    itemRestart.Text = "Перезагрузить программу";
                    itemRestart.Click += new EventHandler(RestartClick);
                    itemRestart.Image = Caltabex.Properties.Resources.Restart;
                    notifyIcon.ContextMenuStrip.Items.Add(itemRestart);
                    notifyIcon.Icon = Caltabex.Properties.Resources.cydatoErr;
                }
            };
            notifyIcon.MouseClick += new MouseEventHandler(ni_MouseClick);
            notifyIcon.Icon = Caltabex.Properties.Resources.cydato;
            notifyIcon.Text = "Настройки Cydato-сервера";
            notifyIcon.BalloonTipTitle = "Настройки Cydato-сервера";
            notifyIcon.BalloonTipText = "Здесь вы можете настроить соединение с клиентскими компьютерами.";
            notifyIcon.Visible = true;
            notifyIcon.ShowBalloonTip(500);
            notifyIcon.ContextMenuStrip = new ContextMenus().Create();
        }
        private void RestartClick(object sender, EventArgs e)
        {
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            bool hasAdministrativeRight = principal.IsInRole(WindowsBuiltInRole.Administrator);
            // Without administrator rights, starts a new copy through the runas verb, which asks
            // for elevation, then exits this one. If that launch fails or is declined, the
            // exception is swallowed and the app still exits.
            if (!hasAdministrativeRight)
            {
                ProcessStartInfo processInfo = new ProcessStartInfo();
                processInfo.Verb = "runas";
                processInfo.FileName = Application.ExecutablePath;
                try
                {
                    Process.Start(processInfo);
                }
                catch
                {
                }

                Application.Exit();
            }
            else
            {
                Application.Restart();
            }
        }
        public void Dispose()
        {
            notifyIcon.Visible = false;
            notifyIcon.Dispose();
        }

        void ni_MouseClick(object sender, MouseEventArgs e)
        {
            // Ignores any click other than a left click, and any click while a settings form is
            // already open.
            if (e.Button != System.Windows.Forms.MouseButtons.Left | SettingsForm.Opened)
                return;

            if (!Protector.Check())
                return;

            using (var settingsForm = new SettingsForm())
            {
                SettingsForm.Opened = true;
                settingsForm.ShowDialog();
            }
        }
    }
}
