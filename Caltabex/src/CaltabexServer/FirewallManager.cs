using System.Windows.Forms;
using Microsoft.VisualBasic;
using NetFwTypeLib;

namespace CaltabexServer
{
    public static class FirewallManager
    {
        /// <summary>
        /// Adds this program to the authorized applications of the firewall's current profile.
        /// Returns false when that fails (no rights, no firewall).
        /// </summary>
        public static bool AuthorizeThisApplication()
        {
            try
            {
                dynamic app = Interaction.CreateObject("HNetCfg.FwAuthorizedApplication");
                app.Name = Application.ProductName;
                app.ProcessImageFileName = Application.ExecutablePath;
                app.IpVersion = NET_FW_IP_VERSION_.NET_FW_IP_VERSION_ANY;
                app.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                app.Enabled = true;
                dynamic manager = Interaction.CreateObject("HNetCfg.FwMgr");
                manager.LocalPolicy.CurrentProfile.AuthorizedApplications.Add(app);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
