// Stand-ins for the phone's Java helper classes (com.evlero.Common.CommonUtil and
// com.mogoomobile.Common.CommonUtil), reached through AndroidJavaClass: the SIM and device ids and
// the phone number come from the host's settings; the network is switched by the host (net on|off).
namespace com.evlero.Common
{
    public static class CommonUtil
    {
        public static string imsi = "460001234567890";
        public static string imei = "860000000000001";
        public static string phoneNumber = string.Empty;

        public static string getIMSI()
        {
            return imsi;
        }

        public static string getIMEI()
        {
            return imei;
        }

        public static string getPhoneNumber()
        {
            return phoneNumber;
        }
    }
}

namespace com.mogoomobile.Common
{
    public static class CommonUtil
    {
        public static bool networkConnected = true;

        public static bool isNetworkConnected()
        {
            return networkConnected;
        }
    }
}
