/*
 * Checks for the protection key and records success in a static flag. On a failed check or any
 * exception it shows an error box and returns false.
 */
using System.Windows.Forms;
using DaDock.DaGuardant._0909;

namespace Caltabex.Guardant
{
    internal class Protector
    {
        /// <summary>
        /// False until a check has found the key.
        /// </summary>
        public static bool Started;

        public static bool Check()
        {
            try
            {
                uint delayTime;
                bool status;
                bool keyInUsb;
                Api.GetKeyID(
                    new Api.Conceal(0x00000000), // access code placeholder
                    new Api.Conceal(0x00000000), // access code placeholder
                    out delayTime,
                    out status,
                    out keyInUsb);
                // Success needs a true status and IsPhysicalRemote to be false. An exception from
                // the API falls through to the same error box.
                if (status && !Api.IsPhysicalRemote())
                    return Started = true;
            }
            catch
            {
            }
            MessageBox.Show("Ключ защиты не найден.", "Caltabex", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}
