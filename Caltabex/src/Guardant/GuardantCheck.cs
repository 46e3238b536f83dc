/*
 * Polls a hardware key once a minute on a Windows Forms timer and turns each result into one of
 * two static events, LostLicence or FindLicence. Nothing is checked until StartCheck runs, and the
 * events fire on the UI thread.
 */
using System;
using System.ServiceProcess;
using System.Runtime.ConstrainedExecution;
using DaDock.DaGuardant._0909;
using System.Management;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Caltabex.Tray;
using Caltabex.Properties;

namespace Caltabex.Guardant
{
    internal class GuardantCheck
    {
        public static event Action LostLicence;
        public static event Action FindLicence;

        public static void OnFindLicence()
        {
            if (FindLicence != null)
                FindLicence();
        }

        public static void OnLostLicence()
        {
            if (LostLicence != null)
                LostLicence();
        }

        static Timer myTimer = new Timer();

        public static void StartCheck()
        {
            myTimer.Tick += new EventHandler(Check);
            // The interval is 60000 ms, so the first check comes one minute after StartCheck, not
            // at once.
            myTimer.Interval = 60000;
            myTimer.Start();
        }

        static void Check(object sender, EventArgs e)
        {
            // Starts true, so if the key query throws before IsPhysicalRemote runs, the test below
            // still reports a lost licence.
            var isID_OK = true;
            uint _delayTime;
            bool _status = false;
            bool _keyInUsb;
            try
            {
                //check remote usb
                Api.GetKeyID(
                    new Api.Conceal(0x00000000), // access code placeholder
                    new Api.Conceal(0x00000000), // access code placeholder
                    out _delayTime,
                    out _status,
                    out _keyInUsb);
                isID_OK = Api.IsPhysicalRemote();
            }
            catch
            {
                try
                {
                    OnLostLicence();
                }
                catch { }
            }

            // Lost whenever the status is false or IsPhysicalRemote returned true; only status
            // true together with a false result raises FindLicence.
            if (!_status | isID_OK)
            {
                try
                {
                    OnLostLicence();
                }
                catch { }
            }
            else
            {
                OnFindLicence();
            }
        }
    }
}
