/*
 * Runs one test at a time because the tests share static state and the console. The tests check
 * that PortType equality depends on its PortSettings alone, and that the firewall helper reports
 * this executable for any IP version and scope. They also check that lost and found licence events
 * change the tray menu and icon only after the key check has started. The last test checks that
 * the settings form's status label and Opened flag follow its lifecycle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Caltabex.CardInfo;
using Caltabex.Forms;
using Caltabex.Guardant;
using Caltabex.Properties;
using Caltabex.Tray;
using Caltabex.TrayApp;
using CaltabexServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Caltabex.Tests
{
    public class TrayTests
    {
        [Fact]
        public void PortTypeEqualityFollowsPortSettingsOnly()
        {
            var settings = new PortSettings();
            var port = new PortType("COM1", settings);

            // A different port name with the same settings object counts as equal. The set keeps
            // one entry even with a null name, so hashing ignores the name too.
            Assert.True(port.Equals(new PortType("COM2", settings)));
            Assert.Single(new HashSet<PortType> { port, new PortType("COM2", settings), new PortType(null, settings) });
            // Two separate PortSettings instances make ports unequal, so equality compares
            // settings by reference.
            Assert.False(port.Equals(new PortType("COM1", new PortSettings())));
            Assert.False(port.Equals(null));
            Assert.False(port.Equals(settings));
        }

        [Fact]
        public void FirewallAuthorizesThisProgramForAnyIpVersionAndScope()
        {
            var output = new StringWriter();
            var console = Console.Out;
            // The authorized application's details are checked in console output, so Console.Out
            // is swapped for a StringWriter and restored in finally even if the call throws.
            Console.SetOut(output);
            try
            {
                Assert.True(FirewallManager.AuthorizeThisApplication());
            }
            finally
            {
                Console.SetOut(console);
            }
            // The enum values are matched by their names as they appear in the written text.
            Assert.Contains(Application.ExecutablePath, output.ToString());
            Assert.Contains("NET_FW_IP_VERSION_ANY", output.ToString());
            Assert.Contains("NET_FW_SCOPE_ALL", output.ToString());
        }

        [Fact]
        public void LostLicenceAddsOneRestartItemAndErrorIconOnceStarted()
        {
            using (var processIcon = new ProcessIcon())
            {
                processIcon.Display();
                var notifyIcon = (NotifyIcon)typeof(ProcessIcon)
                    .GetField("notifyIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(processIcon);
                try
                {
                    // While Started is false, a lost licence leaves the menu at two items and the
                    // normal icon in place.
                    Protector.Started = false;
                    GuardantCheck.OnLostLicence();
                    Assert.Equal(2, notifyIcon.ContextMenuStrip.Items.Count);
                    Assert.Same(Resources.cydato, notifyIcon.Icon);

                    Protector.Started = true;
                    // Two lost events while started add only one restart item, making three, and
                    // switch the icon away from the normal one.
                    GuardantCheck.OnLostLicence();
                    GuardantCheck.OnLostLicence();
                    Assert.Equal(3, notifyIcon.ContextMenuStrip.Items.Count);
                    Assert.Equal("Перезагрузить программу", notifyIcon.ContextMenuStrip.Items[2].Text);
                    Assert.NotSame(Resources.cydato, notifyIcon.Icon);

                    // A found event restores the normal icon; the menu count is not checked after
                    // it.
                    GuardantCheck.OnFindLicence();
                    Assert.Same(Resources.cydato, notifyIcon.Icon);
                }
                finally
                {
                    // Started is static, so it is reset for the tests that follow.
                    Protector.Started = false;
                }
            }
        }

        [Fact]
        public void SettingsFormShowsLicenceStateAndClearsOpenedOnClose()
        {
            var settingsForm = new SettingsForm();
            // The form never sets Opened to true itself, so the test does it as a caller would.
            SettingsForm.Opened = true;
            settingsForm.Show();
            var licence = settingsForm.Controls["lbLicence"];

            // The Send methods reach the form only through the static field set in its Load
            // handler, which is why Show must come first.
            SettingsForm.SendSLostLicence();
            var lost = licence.Text;
            SettingsForm.SendSFindLicence();
            Assert.NotEqual(lost, licence.Text);

            settingsForm.Close();
            // Closing the shown form raises FormClosed, whose handler clears Opened.
            Assert.False(SettingsForm.Opened);
        }
    }
}
