// Stand-in for the Windows Firewall's COM classes, which these machines lack. CreateObject finds
// them by ProgId; Add prints the application it is given instead of changing a firewall.
using System;
using System.Runtime.InteropServices;

namespace NetFwStub
{
    [ProgId("HNetCfg.FwMgr")]
    public class FwMgr
    {
        public FwMgr LocalPolicy { get { return this; } }
        public FwMgr CurrentProfile { get { return this; } }
        public FwMgr AuthorizedApplications { get { return this; } }

        public void Add(FwAuthorizedApplication app)
        {
            Console.WriteLine("Firewall: authorized {0} ({1}), {2}, {3}, enabled {4}",
                app.Name, app.ProcessImageFileName, app.IpVersion, app.Scope, app.Enabled);
        }
    }

    [ProgId("HNetCfg.FwAuthorizedApplication")]
    public class FwAuthorizedApplication
    {
        public string Name { get; set; }
        public string ProcessImageFileName { get; set; }
        public object IpVersion { get; set; }
        public object Scope { get; set; }
        public bool Enabled { get; set; }
    }
}
