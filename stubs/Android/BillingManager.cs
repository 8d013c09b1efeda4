// Stand-ins for the SMS billing SDK's Java classes (com.evlero.billing.BillingManager and
// com.mogoomobile.billing.BillingManager). Billing is not rebuilt: doBilling answers unpaid, sending
// DoFail to the BillingManager object as the Java side's UnitySendMessage would. Only a test's own
// call may set `answerPaid`, which answers DoSuccess instead. exitGame answers DoExit.
using UnityEngine;

namespace com.evlero.billing
{
    public static class BillingManager
    {
        public const string receiver = "BillingManager";
        public static bool answerPaid;

        public static void doBilling(string payCode)
        {
            EngineDriver.UnitySendMessage(receiver, answerPaid ? "DoSuccess" : "DoFail", payCode);
        }

        public static void exitGame()
        {
            EngineDriver.UnitySendMessage(receiver, "DoExit", string.Empty);
        }

        public static void doPause()
        {
        }

        public static void doResume()
        {
        }

        public static void moreGame()
        {
        }

        public static bool isMoreGame()
        {
            return false;
        }

        public static bool isMuteGame()
        {
            return false;
        }

        public static bool muteGame()
        {
            return false;
        }

        public static string vesionCode()
        {
            return "2.0.0";
        }

        public static void init(string appID, string appKey)
        {
        }

        public static void setLogEnable(bool enable)
        {
        }

        public static void destroy()
        {
        }
    }
}

namespace com.mogoomobile.billing
{
    public static class BillingManager
    {
        public static int titleNumber()
        {
            return 0;
        }

        public static void contact()
        {
        }
    }
}
