// Stand-in for the Guardant USB licence key's API: the device is not on these machines.
// It always answers that no key is there; nothing sets it otherwise.
namespace DaDock.DaGuardant._0909
{
    public static class Api
    {
        public class Conceal
        {
            public Conceal(uint accessCode)
            {
            }
        }

        public static void GetKeyID(Conceal publicCode, Conceal privateCode, out uint delayTime, out bool status, out bool keyInUsb)
        {
            delayTime = 0;
            status = false;
            keyInUsb = false;
        }

        public static bool IsPhysicalRemote()
        {
            return false;
        }
    }
}
