/*
 * Bridges the game to an Android-side billing class through static calls made with short-lived
 * AndroidJavaClass objects. Awake sets the static instance, and Start passes the log flag to the
 * native side and sets up the optional more-games button and version label from native queries.
 * DoBilling stores the pending CostInfo, logs an analytics event, shows a wait dialog and starts
 * the native payment. DoSuccess and DoFail read that stored CostInfo, so they depend on DoBilling
 * having run first. Pause, resume and quit are forwarded to the native side.
 */
using UnityEngine;

public class BillingManager : MonoBehaviour
{
	
		public static BillingManager instance;

		public bool isLogEnable;
		public string appID;
		public string appKey;
		public StoreBoardController storeBoard;

		/// <summary>
		/// Set by DoBilling and read by DoSuccess and DoFail. It is null until the first purchase,
		/// so either callback arriving before then would dereference null.
		/// </summary>
		private CostInfo costInfo;

		public GameObject moreButton;
		public UILabel vesionLabel;

		void Awake ()
		{
				InitManager ();
		}

		/// <summary>
		/// Public, so it can be called again to reassign the static reference; the last call wins.
		/// </summary>
		public void InitManager ()
		{
				instance = this;
		}
	
		void Start ()
		{
				SetLogEnable (isLogEnable);
				if (moreButton != null) {
						moreButton.SetActive (isMoreGame ());
				}
				if (vesionLabel != null) {
						vesionLabel.text = VesionCode ();
				}
		}
	
		/// <summary>
		/// Each branch creates its own AndroidJavaClass and disposes it through using, so no Java
		/// reference is kept between calls.
		/// </summary>
		void OnApplicationPause (bool pauseStatus)
		{
				if (pauseStatus) {
						using (AndroidJavaClass javaCls = new AndroidJavaClass("com.evlero.billing.BillingManager")) {
								javaCls.CallStatic ("doPause");
						}
				} else {
						using (AndroidJavaClass javaCls = new AndroidJavaClass("com.evlero.billing.BillingManager")) {
								javaCls.CallStatic ("doResume");
						}	
				}
		}
	
		void OnApplicationQuit ()
		{
				Destory ();
		}
	
		public void DoBilling (CostInfo costInfo)
		{
				this.costInfo = costInfo;
				// The event name carries the cost value, so a value of 6 logs "Pay_6", which pairs
				// with "Pay_Success_6" or "Pay_Fail_6" from the callbacks.
				GameAnalytics.EventAnaytics ("Pay_" + this.costInfo.value);
				DialogRootController.instance.ShowDialog (DialogType.BuyWait);
				using (AndroidJavaClass javaCls = new AndroidJavaClass("com.evlero.billing.BillingManager")) {
						javaCls.CallStatic ("doBilling", this.costInfo.payCode);
				}
		}
	
		public void DoSuccess ()
		{
				GameAnalytics.EventAnaytics ("Pay_Success_" + costInfo.value);
				// Closes the wait dialog that DoBilling opened before CostSuccess grants the
				// purchase.
				DialogRootController.instance.CloseDialog ();
				costInfo.CostSuccess ();
		}
	
		public void DoFail ()
		{
				GameAnalytics.EventAnaytics ("Pay_Fail_" + costInfo.value);
				DialogRootController.instance.CloseDialog ();
				// Only the wait dialog is swapped for the failure dialog. costInfo is left as it
				// is until the next DoBilling replaces it.
				DialogRootController.instance.ShowDialog (DialogType.BuyFail);
		}

		public void DoExit ()
		{
				// Opens the exit dialog, then the BigSpree dialog, then shows a promo, in that
				// order.
				DialogRootController.instance.ShowDialog (DialogType.Exit);
				DialogRootController.instance.ShowDialog (DialogType.BigSpree);
				MotorPromo.instance.ShowPromoWithoutStore (10);
		}
	
		public void MoreGame ()
		{
				using (AndroidJavaClass javaCls = new AndroidJavaClass("com.evlero.billing.BillingManager")) {
						javaCls.CallStatic ("moreGame");
				}
		}
		
		public void ExitGame ()
		{
				using (AndroidJavaClass javaCls = new AndroidJavaClass("com.evlero.billing.BillingManager")) {
						javaCls.CallStatic ("exitGame");
				}
		}
	
		public bool isMoreGame ()
		{
				bool result = false;
				using (AndroidJavaClass javaCls = new AndroidJavaClass("com.evlero.billing.BillingManager")) {
						result = javaCls.CallStatic<bool> ("isMoreGame");
				}
				return result;
		}
	
		public bool isMuteGame ()
		{
				bool result = false;
				using (AndroidJavaClass javaCls = new AndroidJavaClass("com.evlero.billing.BillingManager")) {
						result = javaCls.CallStatic<bool> ("isMuteGame");
				}
				return result;
		}
	
		public bool MuteGame ()
		{
				bool result = true;
				using (AndroidJavaClass javaCls = new AndroidJavaClass("com.evlero.billing.BillingManager")) {
						result = javaCls.CallStatic<bool> ("muteGame");
				}
				return result;
		}
	
		public string VesionCode ()
		{
				string result = "2.0.0";
				using (AndroidJavaClass javaCls = new AndroidJavaClass("com.evlero.billing.BillingManager")) {
						result = javaCls.CallStatic<string> ("vesionCode");
				}
				return result;
		}

		/// <summary>
		/// Passes the inspector-set appID and appKey to the native init call.
		/// </summary>
		void Init ()
		{
				using (AndroidJavaClass javaCls = new AndroidJavaClass("com.evlero.billing.BillingManager")) {
						javaCls.CallStatic ("init", appID, appKey);
				}
		}
		
		void SetLogEnable (bool enable)
		{
				using (AndroidJavaClass javaCls = new AndroidJavaClass("com.evlero.billing.BillingManager")) {
						javaCls.CallStatic ("setLogEnable", enable);
				}
		}
	
		/// <summary>
		/// Called from OnApplicationQuit to tell the native side to destroy itself.
		/// </summary>
		void Destory ()
		{
				using (AndroidJavaClass javaCls = new AndroidJavaClass("com.evlero.billing.BillingManager")) {
						javaCls.CallStatic ("destroy");
				}
		}
}
