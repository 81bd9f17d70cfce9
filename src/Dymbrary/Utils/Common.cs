using System.Net.NetworkInformation;

namespace Dymbrary.Utils
{
    public static class Common
    {
        /// <summary>
        /// True when a network interface other than loopback is up.
        /// </summary>
        public static bool CheckInternetConnection()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
