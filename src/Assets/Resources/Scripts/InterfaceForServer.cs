/*
 * Keeps the player's game state in step across three copies: the runtime GameData statics, the
 * UserAllInfo.allInfo record, and key-value storage written through CommonUtil.SetData*. Most
 * write methods update all three at once and call ondone(true) straight away. Then, only when the
 * device reports a network and GameData.IsNeedPost is false, they queue a WebItem whose A names an
 * action and whose P holds the arguments as a JArray for WebManager to send. Read and competition
 * methods show a waiting dialog through SetWaiting; when IsNeedPost is set they first call
 * TryToPostAllData and send their own request only if it reports CanNotReceive. Awake must run
 * first, because isNetworkConnected reads the static instance.
 */
using UnityEngine;
using System;
using System.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// A MonoBehaviour whose instance only supplies the test flag and the timeout at startup; every
/// operation is static, so callers use the class name and all calls share the static fields below.
/// </summary>
public class InterfaceForServer : MonoBehaviour {
	public static string url = "http://203.0.113.10/motor/index.php/Home/Index/index";
	/// <summary>
	/// Cached UI camera that SetWaiting finds by the "UICamera" tag. It is looked up again whenever
	/// the cached reference compares equal to null, which in Unity includes a destroyed component.
	/// </summary>
	public static UICamera Camera;
	/// <summary>
	/// Unscaled time when the waiting dialog was last shown, written only by SetWaiting(true).
	/// Because it uses unscaled time, the stamp is not affected by Time.timeScale, including a
	/// pause with timeScale 0.
	/// </summary>
	public static float timeNow;
	/// <summary>
	/// Seconds copied into GameData.timeOut once, in Awake; changing this field afterwards leaves
	/// GameData.timeOut as it was.
	/// </summary>
	public static float timeOut =5.0f;

	/// <summary>
	/// Most recently built request. Each send method replaces it before queuing, and the callbacks
	/// read the item passed to them as an argument rather than this field, so a later call
	/// overwriting it does not affect an earlier callback.
	/// </summary>
	public static WebItem webItem = new WebItem();
	/// <summary>
	/// Set in Awake. isNetworkConnected dereferences it, so calling that method before any
	/// InterfaceForServer has woken throws a NullReferenceException.
	/// </summary>
	public static InterfaceForServer instance;
	/// <summary>
	/// When true, isNetworkConnected reports no connection, so every write method that checks it
	/// stops after the local save and queues nothing.
	/// </summary>
	public bool isTestNoConnect = false;
	
	/// <summary>
	/// Registers this object as the shared instance and pushes the timeout into GameData. If more
	/// than one InterfaceForServer wakes in a scene, the last one to wake becomes the instance.
	/// </summary>
	void Awake()
	{
		instance = this;
		GameData.timeOut = timeOut;
	}

	/// <summary>
	/// Asks an Android-side utility class for connectivity through AndroidJavaClass, then lets the
	/// test flag override the answer. The Java call runs even when the flag is set, and the method
	/// depends on the Android runtime to resolve that class.
	/// </summary>
	public static bool isNetworkConnected()
	{
		bool network = false;
		// The using block disposes the Java class reference as soon as the static call returns.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.mogoomobile.Common.CommonUtil"))
		{
			network = jc.CallStatic<bool>("isNetworkConnected");
		}
		// Checked after the native call, so test mode still pays for the call but always gets
		// false back.
		if (instance.isTestNoConnect)
		{
			return false;
		}
		return network;
	}

	/// <summary>
	/// Shows or hides the waiting dialog and narrows which layers the UI camera delivers events to.
	/// It returns at once when WaitingDialog.Ins is null, so no camera lookup, timestamp or mask
	/// change happens in scenes without the dialog.
	/// </summary>
	public static void SetWaiting(bool b)
	{
		// This guard comes before the camera lookup, so a scene without the dialog never needs an
		// object tagged UICamera.
		if (WaitingDialog.Ins == null)
		{
			return;
		}
		if (Camera == null)
		{
			// Throws if no object carries the UICamera tag or if that object has no UICamera
			// component; this only happens when a dialog exists.
			Camera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<UICamera>();
		}
		if (b)
		{
			// The timestamp is taken before the dialog is activated, so the stamp never runs later
			// than the dialog's first visible frame.
			timeNow = Time.unscaledTime;
			WaitingDialog.Ins.gameObject.SetActive(true);
			// While waiting, the event mask is set to the ROAD layer alone, so widgets on MENU and
			// other layers stop receiving input.
			Camera.eventReceiverMask = LayerMask.GetMask("ROAD");
		}
		else 
		{
			// Hiding is skipped when the dialog is already inactive, and the event mask is then
			// left untouched. A second SetWaiting(false) therefore does not reset the mask again.
			if (WaitingDialog.Ins.gameObject.activeInHierarchy)
			{	
				WaitingDialog.Ins.gameObject.SetActive(false);
				// The mask goes back to MENU unless it currently equals exactly the GARAGE mask or
				// exactly the GUIDE mask; a mask that combines several layers matches neither and
				// is reset.
				if (Camera.eventReceiverMask != LayerMask.GetMask("GARAGE") && Camera.eventReceiverMask != LayerMask.GetMask("GUIDE"))
				{
					Camera.eventReceiverMask = LayerMask.GetMask("MENU");
				}
			}
			
		}
	}

	/// <summary>
	/// Overwrites gold with an absolute value rather than adding to it: passing 1200 sets gold to
	/// 1200 whatever it was. Unlike the other setters here it also sets RewardDate.hasGetReward.
	/// ondone(true) fires before any network check, so it only tells the caller that the local save
	/// finished.
	/// </summary>
	public static void GoldChange(int gold, Action<bool> ondone = null)
	{
		//save
		UserAllInfo.allInfo.gold = GameData.goldCount = gold;
		// Persisted under GoldCount, the same key that every gold-changing method in this class
		// writes, so the last call wins.
		CommonUtil.SetDataInt("GoldCount", gold);
		// Set on every call, whether or not the gold went up.
		RewardDate.hasGetReward = true;
		if (ondone != null)
		{
			// The callback runs synchronously inside this method, before any request exists.
			ondone(true);
		}
		// Offline changes stop here. They stay in allInfo, GameData and local storage, and nothing
		// is queued for later.
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			// A fresh WebItem replaces the shared field; P carries the new gold total as its only
			// element.
			webItem = new WebItem();
			webItem.A = "GoldChange";
			webItem.P = new JArray(gold);
			// The callback ignores Success. For every result type except QuitData it asks
			// ClientLogin to post all info, so even a failed single update leads to that
			// follow-up.
			webItem.CallBack = (WebItem callback) =>
			{
				if(callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			// Queuing is the last step, after all local state is saved; WebManager.Ins must exist
			// by now.
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Same flow as GoldChange but for diamonds, using the DiamondCount key and leaving RewardDate
	/// alone. The value is absolute, so to spend 5 of 30 diamonds the caller passes 25.
	/// </summary>
	public static void DiamondChange(int diamond, Action<bool> ondone = null)
	{
		//save
		UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
		// Shared with every diamond-changing method in this class; whichever writes last wins.
		CommonUtil.SetDataInt("DiamondCount", diamond);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "DiamondChange";
			webItem.P = new JArray(diamond);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Stores one setting flag in allInfo's SettingDatas, in GameData and under the isUpdateTipSee
	/// key, then sends it as a one-element array.
	/// </summary>
	public static void UpdateTipseeChange(bool b, Action<bool> ondone = null)
	{
		//save
		UserAllInfo.allInfo.SettingDatas.isUpdateTipsee = GameData.isUpdateTipSee = b;
		// The storage key's casing (TipSee) differs from the method name's, and loading code must
		// use the same key string.
		CommonUtil.SetDataBool("isUpdateTipSee",b);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "UpdateTipseeChange";
			// A bool goes into the JArray as a JSON boolean, not as 0 or 1.
			webItem.P = new JArray(b);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Same pattern as UpdateTipseeChange for the isFirstIntoGame setting; the storage key and the
	/// field name match here.
	/// </summary>
	public static void FirstIntoGameChange(bool b, Action<bool> ondone = null)
	{
		//save
		UserAllInfo.allInfo.SettingDatas.isFirstIntoGame = GameData.isFirstIntoGame = b;
		// The key must stay identical to the one that startup code reads, or the flag resets on
		// the next launch.
		CommonUtil.SetDataBool("isFirstIntoGame",b);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "FirstIntoGameChange";
			webItem.P = new JArray(b);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Sets one prop's count to an absolute value. index must be valid for both GameData.propDatas
	/// and allInfo.propDatas; an out-of-range index throws before storage or network are touched.
	/// </summary>
	public static void PropCountChange(int index, int propcount, Action<bool> ondone = null)
	{
		//save
		GameData.propDatas[index].propCount = UserAllInfo.allInfo.propDatas[index].propCount = propcount;
		// The key is built by concatenation: index 3 gives Prop3Count. Other methods in this class
		// use the same pattern for props.
		CommonUtil.SetDataInt("Prop" + index + "Count", propcount);
		if (ondone != null)
		{	
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "PropCountChange";
			// The payload follows the parameter order: index, then count.
			webItem.P = new JArray(index, propcount);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Sets a prop's count and its isFree flag together, in memory and in storage, and sends index,
	/// flag and count in parameter order.
	/// </summary>
	public static void PropFree(int index, bool b, int propcount, Action<bool> ondone = null)
	{	
		//save
		GameData.propDatas[index].propCount = UserAllInfo.allInfo.propDatas[index].propCount = propcount;
		GameData.propDatas[index].isFree = UserAllInfo.allInfo.propDatas[index].isFree = b;
		CommonUtil.SetDataInt("Prop" + index + "Count", propcount);
		// The flag has its own key, Prop{index}Free, next to Prop{index}Count; for index 2 that
		// gives Prop2Free.
		CommonUtil.SetDataBool("Prop" + index + "Free", b);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "PropFree";
			webItem.P = new JArray(index, b, propcount);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Sets one weapon's count to an absolute value. index must be valid in both weapon arrays, and
	/// the key follows Weapon{index}Count, e.g. Weapon1Count.
	/// </summary>
	public static void WeaponCountChange(int index, int weaponcount, Action<bool> ondone = null)
	{
		//save
		GameData.weaponDatas[index].weaponCount = UserAllInfo.allInfo.weaponDatas[index].weaponCount = weaponcount;
		// The same key family that CheckpointEnd, CompetitionEnd and the spree purchases write.
		CommonUtil.SetDataInt("Weapon" + index + "Count", weaponcount);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "WeaponCountChange";
			webItem.P = new JArray(index, weaponcount);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Sets gold and writes the single flag b to both the lock and the hired state of the motor at
	/// index. b=false leaves the motor unlocked and not hired; b=true leaves it locked and hired.
	/// </summary>
	public static void GoldUnlockMotor(int gold, int index, bool b, Action<bool> ondone = null)
	{
		//save
		UserAllInfo.allInfo.gold = GameData.goldCount = gold;
		// allInfo spells the field islock while GameData uses isLock; both receive the same value.
		GameData.motorDatas[index].isLock = UserAllInfo.allInfo.userMotorDatas[index].islock = b;
		GameData.motorDatas[index].isHired = UserAllInfo.allInfo.userMotorDatas[index].isHired = b;
		CommonUtil.SetDataInt("GoldCount", gold);
		CommonUtil.SetDataBool("Motor" + index + "Lock", b);
		CommonUtil.SetDataBool("Motor" + index + "Hired", b);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "GoldUnlockMotor";
			// The payload order is index, flag, gold, not the parameter order (gold, index, flag).
			webItem.P = new JArray(index, b, gold);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Like GoldUnlockMotor with the flag fixed to false and diamonds in place of gold. The literal
	/// false in P keeps the same three-value layout: index, flag, currency.
	/// </summary>
	public static void DiamondUnlockMotor(int diamond, int index, Action<bool> ondone = null)
	{
		//save
		UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
		GameData.motorDatas[index].isLock = UserAllInfo.allInfo.userMotorDatas[index].islock = false;
		GameData.motorDatas[index].isHired = UserAllInfo.allInfo.userMotorDatas[index].isHired = false;
		CommonUtil.SetDataInt("DiamondCount", diamond);
		CommonUtil.SetDataBool("Motor" + index + "Lock", false);
		CommonUtil.SetDataBool("Motor" + index + "Hired", false);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "DiamondUnlockMotor";
			// Sent as a literal because this method has no flag parameter.
			webItem.P = new JArray(index, false, diamond);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Sets gold and the hire count for one motor, deriving the other two flags from that count.
	/// hiredtimes 3 gives hired true and lock false; 0 gives hired false and lock true.
	/// </summary>
	public static void MotorHired(int gold, int index, int hiredtimes, Action<bool> ondone = null)
	{
		// Negative counts clamp to 0, so -2 produces a locked, unhired motor instead of a negative
		// count.
		if (hiredtimes < 0)
		{
			hiredtimes = 0;
		}
		//save
		UserAllInfo.allInfo.gold = GameData.goldCount = gold;
		// hired and lock are always opposite after this method; storage writes the same three
		// derived values under Motor{index}Hired, Motor{index}HiredTimes and Motor{index}Lock.
		GameData.motorDatas[index].isHired = UserAllInfo.allInfo.userMotorDatas[index].isHired = hiredtimes > 0;
		GameData.motorDatas[index].hiredTimes = UserAllInfo.allInfo.userMotorDatas[index].hiredTimes = hiredtimes;
		GameData.motorDatas[index].isLock = UserAllInfo.allInfo.userMotorDatas[index].islock = hiredtimes > 0 ? false : true;
		CommonUtil.SetDataInt("GoldCount", gold);
		CommonUtil.SetDataBool("Motor" + index +"Hired", hiredtimes > 0);
		CommonUtil.SetDataInt("Motor" + index + "HiredTimes", hiredtimes);
		CommonUtil.SetDataBool("Motor" + index + "Lock", hiredtimes > 0 ? false : true);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "MotorHired";
			// Five values in this order: index, hired flag, count, lock flag, gold. The derived
			// flags are sent as well as the count.
			webItem.P = new JArray(index, hiredtimes > 0, hiredtimes, hiredtimes > 0 ? false : true, gold);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Sets gold and one unit's grade as absolute values. Motor 1, unit 2 is stored under
	/// Motor1Unit2.
	/// </summary>
	public static void MotorUnitLevelUp(int motorindex, int unitindex, int grade, int gold, Action<bool> ondone = null)
	{
		//save 
		UserAllInfo.allInfo.gold = GameData.goldCount = gold;
		// allInfo names the unit list MotorUnits while GameData uses motorUnits; both motor and
		// unit indexes must be in range for both.
		GameData.motorDatas[motorindex].motorUnits[unitindex].unitGrade = UserAllInfo.allInfo.userMotorDatas[motorindex].MotorUnits[unitindex].unitGrade = grade;
		CommonUtil.SetDataInt("GoldCount", gold);
		// The grade key has no suffix after the unit index, unlike the Count and Lock keys.
		CommonUtil.SetDataInt("Motor" + motorindex + "Unit" + unitindex, grade);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)	
		{
			webItem = new WebItem();
			webItem.A = "MotorUnitLevelUp";
			webItem.P = new JArray(motorindex, unitindex, grade, gold);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Changes one mission's state in memory and storage without touching its level or count.
	/// </summary>
	public static void MissionStateChange(int index, MissionState state, Action<bool> ondone = null)
	{
		//save
		GameData.missionDatas[index].state = UserAllInfo.allInfo.missionDatas[index].state = state;
		// Storage keeps the enum's underlying int, so reordering MissionState values would change
		// what saved numbers mean.
		CommonUtil.SetDataInt("Mission" + index + "State", (int)state);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "MissionStateChange";
			webItem.P = new JArray(index, state);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Writes state, execution count and level for one mission. The three values have separate
	/// keys: Mission{i}State, Mission{i}Level and Mission{i}Count.
	/// </summary>
	public static void MissionChange(int index, int level, int execount, MissionState state, Action<bool> ondone = null)
	{
		//save
		GameData.missionDatas[index].state = UserAllInfo.allInfo.missionDatas[index].state = state;
		GameData.missionDatas[index].exeCount = UserAllInfo.allInfo.missionDatas[index].exeCount = execount;
		GameData.missionDatas[index].missionLevel = UserAllInfo.allInfo.missionDatas[index].missionLevel = level;
		CommonUtil.SetDataInt("Mission" + index + "State", (int)state);
		CommonUtil.SetDataInt("Mission" + index + "Level", level);
		CommonUtil.SetDataInt("Mission" + index + "Count", execount);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "MissionChange";
			// The payload order is index, level, count, state, which differs from the order of the
			// local writes above.
			webItem.P = new JArray(index, level, execount, state);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Writes b to the season's isLock as is: true locks, false unlocks. Unlike UnlockSeason it
	/// changes no currency and leaves the season's levels alone.
	/// </summary>
	public static void SeasonUnlock(int index, bool b, Action<bool> ondone = null)
	{	
		//save
		GameData.seasonDatas[index].isLock = UserAllInfo.allInfo.seasonDatas[index].isLock = b;
		CommonUtil.SetDataBool("Season" + index + "Lock", b);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "SeasonUnlock";
			webItem.P = new JArray(index, b);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// The caller passes final totals, not deltas. With 2 props and 500 gold, buying one for 100
	/// means calling with propcount 3 and gold 400.
	/// </summary>
	public static void GoldBuyProp(int propindex, int propcount, int gold, Action<bool> ondone = null)
	{
		//save
		UserAllInfo.allInfo.gold = GameData.goldCount = gold;
		GameData.propDatas[propindex].propCount = UserAllInfo.allInfo.propDatas[propindex].propCount = propcount;
		CommonUtil.SetDataInt("GoldCount", gold);
		CommonUtil.SetDataInt("Prop" + propindex + "Count", propcount);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "GoldBuyProp";
			webItem.P = new JArray(propindex, propcount, gold);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Same as GoldBuyProp but charged in diamonds; all three values are absolute totals.
	/// </summary>
	public static void DiamondBuyProp(int propindex, int propcount, int diamond, Action<bool> ondone = null)
	{
		//save
		
		UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
		GameData.propDatas[propindex].propCount = UserAllInfo.allInfo.propDatas[propindex].propCount = propcount;
		CommonUtil.SetDataInt("DiamondCount", diamond);
		CommonUtil.SetDataInt("Prop" + propindex + "Count", propcount);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "DiamondBuyProp";
			webItem.P = new JArray(propindex, propcount, diamond);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Weapon counterpart of GoldBuyProp: with 4 weapons and 900 gold, buying two for 300 means
	/// passing weaponcount 6 and gold 600.
	/// </summary>
	public static void GoldBuyWeapon(int weaponindex, int weaponcount, int gold, Action<bool> ondone = null)
	{
		//save
		UserAllInfo.allInfo.gold = GameData.goldCount = gold;
		GameData.weaponDatas[weaponindex].weaponCount = UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount = weaponcount;
		CommonUtil.SetDataInt("GoldCount", gold);
		CommonUtil.SetDataInt("Weapon" + weaponindex + "Count", weaponcount);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "GoldBuyWeapon";
			webItem.P = new JArray(weaponindex, weaponcount, gold);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Weapon purchase paid in diamonds; the caller supplies the resulting weapon count and diamond
	/// balance.
	/// </summary>
	public static void DiamondBuyWeapon(int weaponindex, int weaponcount, int diamond, Action<bool> ondone = null)
	{
		//save
		UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
		GameData.weaponDatas[weaponindex].weaponCount = UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount = weaponcount;
		CommonUtil.SetDataInt("DiamondCount", diamond);
		CommonUtil.SetDataInt("Weapon" + weaponindex + "Count", weaponcount);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "DiamondBuyWeapon";
			webItem.P = new JArray(weaponindex, weaponcount, diamond);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Sets diamonds and opens the season together with its level 0; later levels keep their lock
	/// state. The payload is index, false, diamond.
	/// </summary>
	public static void UnlockSeason(int seasonindex, int diamond, Action<bool> ondone = null)
	{
		//save
		UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
		GameData.seasonDatas[seasonindex].isLock = UserAllInfo.allInfo.seasonDatas[seasonindex].isLock = false;
		// allInfo calls levels checkpointDatas while GameData calls them levelDatas; index 0 must
		// exist in both.
		GameData.seasonDatas[seasonindex].levelDatas[0].isLock = UserAllInfo.allInfo.seasonDatas[seasonindex].checkpointDatas[0].isLock = false;
		CommonUtil.SetDataInt("DiamondCount", diamond);
		CommonUtil.SetDataBool("Season" + seasonindex + "Lock", false);
		CommonUtil.SetDataBool("Season" + seasonindex + "Level" + 0 + "Lock", false);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "UnlockSeason";
			webItem.P = new JArray(seasonindex, false, diamond);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Opens one level and marks it new, paid in diamonds. CheckpointEnd clears the new mark once
	/// that level is finished.
	/// </summary>
	public static void UnlockCheckpoint(int seasonindex, int checkpointindex, int diamond, Action<bool> ondone = null)
	{
		//save
		UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
		GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].isLock = UserAllInfo.allInfo.seasonDatas[seasonindex].checkpointDatas[checkpointindex].isLock = false;
		// New is set to true here and persisted under Season{s}Level{c}New.
		GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].isNew =UserAllInfo.allInfo.seasonDatas[seasonindex].checkpointDatas[checkpointindex].isNew  = true;
		CommonUtil.SetDataInt("DiamondCount", diamond);
		CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "Lock", false);
		CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "New", true);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "UnlockCheckpoint";
			webItem.P = new JArray(seasonindex, checkpointindex, false, diamond);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Sets both currencies to absolute values: exchanging 10 of 50 diamonds for 1000 gold on a 200
	/// balance means passing 40 and 1200.
	/// </summary>
	public static void DiamondBuyGold(int diamond, int gold, Action<bool> ondone = null)
	{
		//save
		UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
		UserAllInfo.allInfo.gold = GameData.goldCount = gold;
		CommonUtil.SetDataInt("DiamondCount", diamond);
		CommonUtil.SetDataInt("GoldCount", gold);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "DiamondBuyGold";
			webItem.P = new JArray(diamond, gold);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}
	
	/// <summary>
	/// Raises every unit of one motor to grade 5 without charging anything.
	/// </summary>
	public static void AllMotorUnitsLevelUp(int motorindex, Action<bool> ondone = null)
	{
		// Covers unit indexes 0 to GameData.motorUnitCount - 1; both unit arrays must hold at
		// least that many entries.
		for (int i = 0; i < GameData.motorUnitCount; i++)
		{
			GameData.motorDatas[motorindex].motorUnits[i].unitGrade = UserAllInfo.allInfo.userMotorDatas[motorindex].MotorUnits[i].unitGrade = 5;
			CommonUtil.SetDataInt("Motor" + motorindex + "Unit" + i, 5);
		}
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "AllMotorUnitsLevelUp";
			// Only the motor index is sent; the grade value appears nowhere in the payload.
			webItem.P = new JArray(motorindex);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Settles a finished level. Consumable counts move from GameData into allInfo with negatives
	/// clamped, and one hire use of the motor is spent. All prop and weapon counts and that motor's
	/// hire state are then copied back into GameData and storage, the level result is recorded, and
	/// the star totals are recomputed before the optional request.
	/// </summary>
	public static void CheckpointEnd(int seasonindex, int checkpointindex, int gold, int diamond, int playerrank, float recordtime, int motorindex, int weaponindex, bool task1, bool task2, Action<bool> ondone = null)
	{
		// The loop starts at 1, so prop 0 is not clamped here; the later copy loop writes
		// allInfo's prop 0 over GameData's.
		for (int i = 1; i < GameData.propCount; i++)
		{
			// A GameData count of -1 after the race becomes 0 in allInfo, while 4 stays 4.
			UserAllInfo.allInfo.propDatas[i].propCount = GameData.propDatas[i].propCount < 0 ? 0 : GameData.propDatas[i].propCount;
		}
		// Only the weapon used in this race is clamped, and only if it is not marked forever; a
		// forever weapon keeps allInfo's count.
		if (!UserAllInfo.allInfo.weaponDatas[weaponindex].isForever)
		{
			UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount = GameData.weaponDatas[weaponindex].weaponCount < 0 ? 0 : GameData.weaponDatas[weaponindex].weaponCount;
		}
		// Each finished race uses one hire. hiredTimes 1 drops to 0, which clears isHired and
		// relocks the motor; 3 drops to 2 and the motor stays hired. An unhired motor is
		// untouched.
		if (UserAllInfo.allInfo.userMotorDatas[motorindex].isHired)
		{
			UserAllInfo.allInfo.userMotorDatas[motorindex].hiredTimes--;
			UserAllInfo.allInfo.userMotorDatas[motorindex].isHired = UserAllInfo.allInfo.userMotorDatas[motorindex].hiredTimes > 0;
			UserAllInfo.allInfo.userMotorDatas[motorindex].islock = UserAllInfo.allInfo.userMotorDatas[motorindex].isHired ? false : true;
		}
		
		// The copy back runs over all props and weapons, not only the ones used, so GameData ends
		// equal to allInfo for each of them.
		for (int i = 0; i < GameData.propCount; i++)
		{
			GameData.propDatas[i].propCount = UserAllInfo.allInfo.propDatas[i].propCount;
			CommonUtil.SetDataInt("Prop" + i + "Count", GameData.propDatas[i].propCount);
		}
		for (int i = 0; i < GameData.weaponCount; i++)
		{
			GameData.weaponDatas[i].weaponCount = UserAllInfo.allInfo.weaponDatas[i].weaponCount;
			CommonUtil.SetDataInt("Weapon" + i + "Count", GameData.weaponDatas[i].weaponCount);
		}
		// Hire state is copied back only for the motor used in this race.
		GameData.motorDatas[motorindex].hiredTimes = UserAllInfo.allInfo.userMotorDatas[motorindex].hiredTimes;
		GameData.motorDatas[motorindex].isHired = UserAllInfo.allInfo.userMotorDatas[motorindex].isHired;
		GameData.motorDatas[motorindex].isLock = UserAllInfo.allInfo.userMotorDatas[motorindex].islock;
		//save
		UserAllInfo.allInfo.gold = GameData.goldCount = gold;
		UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
		// Rank, record time, both task flags and the new mark for this level go to both copies and
		// to storage; record time is stored as a float.
		GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].playerRank = UserAllInfo.allInfo.seasonDatas[seasonindex].checkpointDatas[checkpointindex].playerRank = playerrank;
		GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].recordTime = UserAllInfo.allInfo.seasonDatas[seasonindex].checkpointDatas[checkpointindex].recordTime = recordtime;
		GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].tasks[0].isFinished = UserAllInfo.allInfo.seasonDatas[seasonindex].checkpointDatas[checkpointindex].tasks[0].isFinished = task1;
		GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].tasks[1].isFinished = UserAllInfo.allInfo.seasonDatas[seasonindex].checkpointDatas[checkpointindex].tasks[1].isFinished = task2;
		GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].isNew = UserAllInfo.allInfo.seasonDatas[seasonindex].checkpointDatas[checkpointindex].isNew = false;
		CommonUtil.SetDataInt("Motor" + motorindex + "HiredTimes", GameData.motorDatas[motorindex].hiredTimes);
		CommonUtil.SetDataBool("Motor" + motorindex + "Hired", GameData.motorDatas[motorindex].isHired);
		CommonUtil.SetDataBool("Motor" + motorindex + "Lock", GameData.motorDatas[motorindex].isLock);
		CommonUtil.SetDataInt("GoldCount", gold);
		CommonUtil.SetDataInt("DiamondCount", diamond);
		CommonUtil.SetDataInt("Season" + seasonindex + "Level" + checkpointindex + "Rank", playerrank);
		CommonUtil.SetDataFloat("Season" + seasonindex + "Level" + checkpointindex + "RecordTime", recordtime);
		CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "Task" + 0, task1);
		CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "Task" + 1, task2);
		CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "New", false);
		// Stars are recomputed from scratch over every season and level rather than adjusted for
		// this level alone, so the totals always match the stored ranks and task flags.
		GameData.allStarCount = 0;
		for (int i = 0; i < GameData.seasonCount; i++)
		{
			GameData.seasonDatas[i].starCount = 0;
			for (int j = 0; j < GameData.levelCount; j++)
			{
				GameData.seasonDatas[i].levelDatas[j].starCount = 0;
				// Rank 1 to 3 earns 4 - rank stars: first place gets 3 and third gets 1. Any other
				// rank, including 0 for a level never finished, earns none.
				GameData.seasonDatas[i].levelDatas[j].starCount = UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].playerRank <= 3 && UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].playerRank >= 1 ? 4 - UserAllInfo.allInfo
					.seasonDatas[i].checkpointDatas[j].playerRank : 0;
				// Each finished task adds one star, so a level holds at most 5: rank 1 with both
				// tasks done gives 3 + 1 + 1.
				GameData.seasonDatas[i].levelDatas[j].starCount += (GameData.seasonDatas[i].levelDatas[j].tasks[0].isFinished ? 1 : 0)
					+ (GameData.seasonDatas[i].levelDatas[j].tasks[1].isFinished ? 1 : 0);
				GameData.seasonDatas[i].starCount += GameData.seasonDatas[i].levelDatas[j].starCount;
			}
			GameData.allStarCount += GameData.seasonDatas[i].starCount;
		}
		// Only allInfo's overall total is updated here; per-season and per-level star counts are
		// written to GameData alone.
		UserAllInfo.allInfo.allStarCount = GameData.allStarCount;

		// ondone runs after the local settle and before any network work, so the level result is
		// already saved when the caller resumes.
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "CheckpointEnd";
			// The payload is season, level, gold, rank, time, two task flags, prop counts 1 to 5,
			// motor index, remaining hires, weapon index, its count, motor lock, prop 6 count,
			// then diamonds. propDatas needs at least 7 entries.
			webItem.P = new JArray(seasonindex, checkpointindex, gold, playerrank, recordtime, task1, 
				task2, UserAllInfo.allInfo.propDatas[1].propCount, UserAllInfo.allInfo.propDatas[2].propCount, 
				UserAllInfo.allInfo.propDatas[3].propCount, UserAllInfo.allInfo.propDatas[4].propCount, 
				UserAllInfo.allInfo.propDatas[5].propCount, motorindex, UserAllInfo.allInfo.userMotorDatas[motorindex].hiredTimes, 
				weaponindex, UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount, 
				UserAllInfo.allInfo.userMotorDatas[motorindex].islock, UserAllInfo.allInfo.propDatas[6].propCount, diamond);

			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Fetches year, week and day from the server into allInfo's login fields. With IsNeedPost set,
	/// it reports true at once and sends nothing. Otherwise it sends without calling
	/// isNetworkConnected and leaves failure handling to the callback.
	/// </summary>
	public static void GetTime(Action<bool> ondone = null)
	{
		// This method checks IsNeedPost first and never checks the network.
		if (GameData.IsNeedPost)
		{
			if (ondone != null)
			{
				ondone(true);
			}
			return;
		}
		//webItem
		webItem = new WebItem();
		webItem.A = "GetTime";
		webItem.P= new JArray();
		// GameData and storage are not written here; only allInfo receives the date parts.
		webItem.CallBack = (WebItem callback) =>
		{
			if (callback.Success)
			{
				JObject jsonObject = JObject.Parse(callback.content);
				// Values come from result.year, result.week and result.day. A response missing one
				// of these throws inside the callback, before ondone is reached.
				UserAllInfo.allInfo.loginYear = JsonConvert.DeserializeObject<int>(jsonObject["result"]["year"].ToString());
				UserAllInfo.allInfo.loginWeekOfYear = JsonConvert.DeserializeObject<int>(jsonObject["result"]["week"].ToString());
				UserAllInfo.allInfo.loginDayOfWeek = JsonConvert.DeserializeObject<int>(jsonObject["result"]["day"].ToString());
			}			
			// The value passed is true after both success and failure, so callers cannot use it to
			// detect a failed fetch.
			if (ondone != null)
			{
				ondone(true);
			}
		};
			
		WebManager.Ins.AddItem(webItem);
	}

	/// <summary>
	/// Stores the login count and the three parts of the date on which the reward was last taken,
	/// in allInfo and storage only; GameData is not touched.
	/// </summary>
	public static void LoginCountChange(int logincount, int getRewardYear, int getRewardWeekOfYear, int getRewardDayOfWeek, Action<bool> ondone = null)
	{
		//save
		UserAllInfo.allInfo.loginCount = logincount;
		UserAllInfo.allInfo.getrewardyear = getRewardYear;
		UserAllInfo.allInfo.getrewardweekofyear = getRewardWeekOfYear;
		UserAllInfo.allInfo.getrewarddayofweek = getRewardDayOfWeek;
		// The date parts are stored under LoginYear, LoginWeekOfYear and LoginDayOfWeek, although
		// the values come from the getReward parameters.
		CommonUtil.SetDataInt("LoginCount", logincount);
		CommonUtil.SetDataInt("LoginYear", getRewardYear);
		CommonUtil.SetDataInt("LoginWeekOfYear", getRewardWeekOfYear);
		CommonUtil.SetDataInt("LoginDayOfWeek", getRewardDayOfWeek);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "LoginCountChange";
			webItem.P = new JArray(logincount, getRewardYear, getRewardWeekOfYear, getRewardDayOfWeek);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Adds fixed amounts to the current totals: 99 diamonds, 4999 gold, 5 of prop 1 and 10 of prop
	/// 6, so 100 gold becomes 5099. It also opens seasons 1 and 2 with their first levels and sets
	/// the one-time purchase flag, then syncs with a full upload instead of a single WebItem.
	/// </summary>
	public static void BuyFirstSpree(Action<bool> ondone = null)
	{
		// The compound assignment updates allInfo first and copies the result to GameData, so the
		// two stay equal only if they were equal before the call.
		GameData.diamondCount = UserAllInfo.allInfo.diamond += 99;
		GameData.goldCount = UserAllInfo.allInfo.gold += 4999;
		GameData.propDatas[1].propCount = UserAllInfo.allInfo.propDatas[1].propCount += 5;
		GameData.propDatas[6].propCount = UserAllInfo.allInfo.propDatas[6].propCount += 10;
		// seasonDatas must hold at least three seasons, because indexes 1 and 2 are used directly.
		GameData.seasonDatas[1].isLock = UserAllInfo.allInfo.seasonDatas[1].isLock = false;
		GameData.seasonDatas[1].levelDatas[0].isLock = UserAllInfo.allInfo.seasonDatas[1].checkpointDatas[0].isLock = false;
		GameData.seasonDatas[2].isLock = UserAllInfo.allInfo.seasonDatas[2].isLock = false;
		GameData.seasonDatas[2].levelDatas[0].isLock = UserAllInfo.allInfo.seasonDatas[2].checkpointDatas[0].isLock = false;
		GameData.hasBuyFirstSpree = UserAllInfo.allInfo.SettingDatas.hasBuyFirstSpree = true;
		CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount);
		CommonUtil.SetDataInt("GoldCount", GameData.goldCount);
		CommonUtil.SetDataInt("Prop" + 1 + "Count", GameData.propDatas[1].propCount);
		CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount);
		CommonUtil.SetDataBool("Season" + 1 + "Lock", false);
		CommonUtil.SetDataBool("Season" + 1 + "Level" + 0 + "Lock", false);
		CommonUtil.SetDataBool("Season" + 2 + "Lock", false);
		CommonUtil.SetDataBool("Season" + 2 + "Level" + 0 + "Lock", false);
		CommonUtil.SetDataBool("hasBuyFirstSpree", true);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			// Full-state upload. For every result except QuitData the callback follows up with
			// TryInvokePostAllInfo.
			Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
			{
				if(webCallBack != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			});
		}
	}

	/// <summary>
	/// Adds 599 diamonds, 39999 gold, 30 of prop 6 and 30 of weapon 3, then opens each season from
	/// index 1 up to seasonCount - 1 with its first level. Season 0 keeps its lock state.
	/// </summary>
	public static void BuyBigSpree(Action<bool> ondone = null)
	{
		GameData.diamondCount = UserAllInfo.allInfo.diamond += 599;
		GameData.goldCount = UserAllInfo.allInfo.gold += 39999;
		GameData.propDatas[6].propCount = UserAllInfo.allInfo.propDatas[6].propCount += 30;
		GameData.weaponDatas[3].weaponCount = UserAllInfo.allInfo.weaponDatas[3].weaponCount += 30;
		// Lock keys are written inside the loop, two per season: for season 2 these are
		// Season2Lock and Season2Level0Lock.
		for (int i = 1; i < GameData.seasonCount; i++)
		{
			GameData.seasonDatas[i].isLock = UserAllInfo.allInfo.seasonDatas[i].isLock = false;
			CommonUtil.SetDataBool("Season" + i + "Lock", false);
			GameData.seasonDatas[i].levelDatas[0].isLock = UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[0].isLock = false;
			CommonUtil.SetDataBool("Season" + i + "Level" + 0 + "Lock", false);
		}
		CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount);
		CommonUtil.SetDataInt("GoldCount", GameData.goldCount);
		CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount);
		CommonUtil.SetDataInt("Weapon" + 3 + "Count", GameData.weaponDatas[3].weaponCount);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
			{
				if(webCallBack != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			});
		}
	}

	/// <summary>
	/// Adds 15 each to weapon 3 and props 1, 5 and 6 in both copies and storage, then queues a
	/// request.
	/// </summary>
	public static void BuyValueSpree(Action<bool> ondone = null)
	{
		
		GameData.weaponDatas[3].weaponCount = UserAllInfo.allInfo.weaponDatas[3].weaponCount += 15;
		GameData.propDatas[1].propCount = UserAllInfo.allInfo.propDatas[1].propCount += 15;
		GameData.propDatas[5].propCount = UserAllInfo.allInfo.propDatas[5].propCount += 15;
		GameData.propDatas[6].propCount = UserAllInfo.allInfo.propDatas[6].propCount += 15;
		CommonUtil.SetDataInt("Weapon" + 3 + "Count", GameData.weaponDatas[3].weaponCount);
		CommonUtil.SetDataInt("Prop" + 1 + "Count", GameData.propDatas[1].propCount);
		CommonUtil.SetDataInt("Prop" + 5 + "Count", GameData.propDatas[5].propCount);
		CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount);

		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			// The action name sent is BuyLargeSpree, not the method's name; server-side handling
			// is keyed on this string.
			webItem.A = "BuyLargeSpree";
			webItem.P = new JArray(UserAllInfo.allInfo.weaponDatas[3].weaponCount + 15, UserAllInfo.allInfo.propDatas[6].propCount + 15, UserAllInfo.allInfo.propDatas[1].propCount + 15, UserAllInfo.allInfo.propDatas[5].propCount + 15);

			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}
	
	/// <summary>
	/// Adds 25 of prop 6 and 10 each of props 3 and 4 to the current counts, then queues a
	/// MissileSpree request.
	/// </summary>
	public static void BuyMissileSpree(Action<bool> ondone = null)
	{
		GameData.propDatas[6].propCount = UserAllInfo.allInfo.propDatas[6].propCount += 25;
		GameData.propDatas[3].propCount = UserAllInfo.allInfo.propDatas[3].propCount += 10;
		GameData.propDatas[4].propCount = UserAllInfo.allInfo.propDatas[4].propCount += 10;
		CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount);
		CommonUtil.SetDataInt("Prop" + 3 + "Count", GameData.propDatas[3].propCount);
		CommonUtil.SetDataInt("Prop" + 4 + "Count", GameData.propDatas[4].propCount);
		
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "MissileSpree";
			webItem.P = new JArray(UserAllInfo.allInfo.propDatas[6].propCount + 25, UserAllInfo.allInfo.propDatas[3].propCount + 10, UserAllInfo.allInfo.propDatas[4].propCount + 10);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}
	
	/// <summary>
	/// Adds 9999 gold, 4 of prop 2, 6 of prop 1 and 5 of prop 3 to the current totals, then queues
	/// a GoldSpree request.
	/// </summary>
	public static void BuyGoldSpree(Action<bool> ondone = null)
	{
		GameData.goldCount = UserAllInfo.allInfo.gold += 9999;
		GameData.propDatas[2].propCount = UserAllInfo.allInfo.propDatas[2].propCount += 4;
		GameData.propDatas[1].propCount = UserAllInfo.allInfo.propDatas[1].propCount += 6;
		GameData.propDatas[3].propCount = UserAllInfo.allInfo.propDatas[3].propCount += 5;
		CommonUtil.SetDataInt("GoldCount", GameData.goldCount);
		CommonUtil.SetDataInt("Prop" + 2 + "Count", GameData.propDatas[2].propCount);
		CommonUtil.SetDataInt("Prop" + 1 + "Count", GameData.propDatas[1].propCount);
		CommonUtil.SetDataInt("Prop" + 3 + "Count", GameData.propDatas[3].propCount);	
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "GoldSpree";
			webItem.P = new JArray(UserAllInfo.allInfo.gold + 9999, UserAllInfo.allInfo.propDatas[2].propCount + 4, UserAllInfo.allInfo.propDatas[1].propCount + 6, UserAllInfo.allInfo.propDatas[3].propCount + 5);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}
	
	/// <summary>
	/// Adds 2999 gold, 15 of weapon 3 and 8 each of weapons 1 and 2 to the current totals, then
	/// queues a WeaponSpree request.
	/// </summary>
	public static void BuyWeaponSpree(Action<bool> ondone = null)
	{
		GameData.goldCount = UserAllInfo.allInfo.gold += 2999;
		GameData.weaponDatas[3].weaponCount = UserAllInfo.allInfo.weaponDatas[3].weaponCount += 15;
		GameData.weaponDatas[1].weaponCount = UserAllInfo.allInfo.weaponDatas[1].weaponCount += 8;
		GameData.weaponDatas[2].weaponCount = UserAllInfo.allInfo.weaponDatas[2].weaponCount += 8;
		CommonUtil.SetDataInt("GoldCount", GameData.goldCount);
		CommonUtil.SetDataInt("Weapon" + 3 + "Count", GameData.weaponDatas[3].weaponCount);
		CommonUtil.SetDataInt("Weapon" + 1 + "Count", GameData.weaponDatas[1].weaponCount);
		CommonUtil.SetDataInt("Weapon" + 2 + "Count", GameData.weaponDatas[2].weaponCount);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "WeaponSpree";
			webItem.P = new JArray(UserAllInfo.allInfo.weaponDatas[3].weaponCount + 15, UserAllInfo.allInfo.weaponDatas[1].weaponCount + 8, UserAllInfo.allInfo.weaponDatas[2].weaponCount + 8, UserAllInfo.allInfo.gold + 2999);

			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}
	
	/// <summary>
	/// Adds 1 diamond, 100 gold, 1 of weapon 3 and 1 of prop 6 to the current totals, then queues a
	/// BlessSpree request.
	/// </summary>
	public static void BuyBlessSpree(Action<bool> ondone = null)
	{
		GameData.diamondCount = UserAllInfo.allInfo.diamond += 1;
		GameData.goldCount = UserAllInfo.allInfo.gold += 100;
		GameData.weaponDatas[3].weaponCount = UserAllInfo.allInfo.weaponDatas[3].weaponCount += 1;
		GameData.propDatas[6].propCount = UserAllInfo.allInfo.propDatas[6].propCount += 1;
		CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount);
		CommonUtil.SetDataInt("GoldCount", GameData.goldCount);
		CommonUtil.SetDataInt("Weapon" + 3 + "Count", GameData.weaponDatas[3].weaponCount);
		CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount);
		if (ondone != null)
		{
			ondone(true);
		}
		if (!isNetworkConnected())
		{
			return;
		}
		//webItem
		if (!GameData.IsNeedPost)
		{
			webItem = new WebItem();
			webItem.A = "BlessSpree";
			webItem.P = new JArray(UserAllInfo.allInfo.diamond + 1, UserAllInfo.allInfo.gold + 100, UserAllInfo.allInfo.weaponDatas[3].weaponCount + 1, UserAllInfo.allInfo.propDatas[6].propCount + 1);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.CallBackType != WebCallBackType.QuitData)
				{
					Client.ClientLogin.ins.TryInvokePostAllInfo();
				}
			};

			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Loads the competition list into CompetitionController. With IsNeedPost set, a full upload
	/// runs first and the list is requested only if that upload reports CanNotReceive; any other
	/// result ends with ondone(false). Both branches build the same request and callback.
	/// </summary>
	public static void GetCompetitionInfo(bool isNeedWait = false, Action<bool> ondone = null)
	{
		// Passing false hides any dialog already showing, because SetWaiting(false) closes an
		// active one.
		SetWaiting(isNeedWait);
		if (GameData.IsNeedPost)
		{
			// The request is built inside the upload callback, so nothing is queued for this
			// method until the upload reports back.
			Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
			{
				// Only CanNotReceive lets the request go ahead; every other upload result takes
				// the else branch below.
				if (webCallBack == WebCallBackType.CanNotReceive)
				{
					webItem = new WebItem();
					webItem.A = "GetCompetitionInfo";
					webItem.P = new JArray();
					webItem.CallBack = (WebItem callback) =>
					{
						if (isNeedWait)
						{
							SetWaiting(false);
						}
						if (callback.Success)
						{
							JObject result = JObject.Parse(callback.content);
							string message = result["message"].ToString();
							// Only the exact message hasCompetition fills the list. Any other
							// message clears hasComp but leaves the previous competitions array in
							// place.
							if (message.Equals("hasCompetition"))
							{
								CompetitionController.instance.hasComp = true;
								CompetitionController.instance.competitions = JsonConvert.DeserializeObject<CompetitionDatas[]>(result["result"].ToString());
							}
							else
							{
								// Callers should check hasComp before reading competitions, since
								// the array may still hold an older list.
								CompetitionController.instance.hasComp = false;
							}
						}
						if (ondone != null)
						{	
							// Reports the request's own success, regardless of whether any
							// competition was found.
							ondone(callback.Success);
						}
					};

					WebManager.Ins.AddItem(webItem);
				}
				else
				{
					if (isNeedWait)
					{
						SetWaiting(false);
					}
					if (ondone != null)
					{
						ondone(false);
					}
				}
			});
		}
		else
		{
			// Without IsNeedPost the request goes out directly; this branch never checks
			// isNetworkConnected.
			webItem = new WebItem();
			webItem.A = "GetCompetitionInfo";
			webItem.P = new JArray();
			webItem.CallBack = (WebItem callback) =>
			{
				if (isNeedWait)
				{
					SetWaiting(false);
				}
				if (callback.Success)
				{
					JObject result = JObject.Parse(callback.content);
					string message = result["message"].ToString();
					if (message.Equals("hasCompetition"))
					{
						CompetitionController.instance.hasComp = true;
						CompetitionController.instance.competitions = JsonConvert.DeserializeObject<CompetitionDatas[]>(result["result"].ToString());
					}
					else
					{
						CompetitionController.instance.hasComp = false;
					}
				}
				if (ondone != null)
				{
					ondone(callback.Success);
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Sends one race result and reports only the success of the request; the response body is not
	/// read. The same gating on IsNeedPost applies as in GetCompetitionInfo.
	/// </summary>
	public static void PostCompetitionInfo(bool isNeedWait, int actId, float time, int motorIndex, int isFirst, Action<bool> ondone = null)
	{
		SetWaiting(isNeedWait);
		if (GameData.IsNeedPost)
		{
			Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
			{
				if (webCallBack == WebCallBackType.CanNotReceive)
				{
					webItem = new WebItem();
					webItem.A = "PostCompetitionInfo";
					// The payload order is activity id, time, motor index, isFirst; isFirst
					// travels as an int, not a bool.
					webItem.P = new JArray(actId, time, motorIndex, isFirst);
					webItem.CallBack = (WebItem callback) =>
					{
						if (isNeedWait)
						{
							SetWaiting(false);
						}
						if (callback.Success)
						{
						}
						if (ondone != null)
						{	
							ondone(callback.Success);
						}
					};

					WebManager.Ins.AddItem(webItem);
				}
				else
				{
					if (isNeedWait)
					{
						SetWaiting(false);
					}
					if (ondone != null)
					{
						ondone(false);
					}
				}
			});
		}
		else
		{
			webItem = new WebItem();
			webItem.A = "PostCompetitionInfo";
			webItem.P = new JArray(actId, time, motorIndex, isFirst);
			webItem.CallBack = (WebItem callback) =>
			{
				if (isNeedWait)
				{
					SetWaiting(false);
				}
				if (callback.Success)
				{

				}
				if (ondone != null)
				{
					ondone(callback.Success);
				}
			};

			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Loads the players' ranking for one activity into CompetitionController.compResults, using
	/// the server action GetCompetitionRank.
	/// </summary>
	public static void GetAllPlayersRanking(bool isNeedWait, int actId, Action<bool> ondone = null)
	{
		SetWaiting(isNeedWait);
		if (GameData.IsNeedPost)
		{
			Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
			{
				if (webCallBack == WebCallBackType.CanNotReceive)
				{
					webItem = new WebItem();
					// The action name differs from the method name; only actId is sent.
					webItem.A = "GetCompetitionRank";
					webItem.P = new JArray(actId);
					webItem.CallBack = (WebItem callback) =>
					{
						if (isNeedWait)
						{
							SetWaiting(false);
						}
						if (callback.Success)
						{
							JObject result = JObject.Parse(callback.content);
							string message = result["message"].ToString();
							// hasPlayersRanking turns true only on this exact message. Otherwise
							// it is cleared and compResults keeps whatever it held before.
							if (message.Equals("hasPlayersRanking"))
							{
								CompetitionController.instance.hasPlayersRanking = true;
                                CompetitionController.instance.compResults = JsonConvert.DeserializeObject<CompetitionResult[]>(result["result"].ToString());
							}
							else
							{
								CompetitionController.instance.hasPlayersRanking = false;
							}
						}
						if (ondone != null)
						{	
							ondone(callback.Success);
						}
					};

					WebManager.Ins.AddItem(webItem);
				}
				else
				{
					if (isNeedWait)
					{
						SetWaiting(false);
					}
					if (ondone != null)
					{
						ondone(false);
					}
				}
			});
		}
		else
		{
			webItem = new WebItem();
			webItem.A = "GetCompetitionRank";
			webItem.P = new JArray(actId);
			webItem.CallBack = (WebItem callback) =>
			{
				if (isNeedWait)
				{
					SetWaiting(false);
				}
				if (callback.Success)
				{
					JObject result = JObject.Parse(callback.content);
					string message = result["message"].ToString();
					if (message.Equals("hasPlayersRanking"))
					{
						CompetitionController.instance.hasPlayersRanking = true;
                        CompetitionController.instance.compResults = JsonConvert.DeserializeObject<CompetitionResult[]>(result["result"].ToString());
					}
					else
					{
						CompetitionController.instance.hasPlayersRanking = false;
					}
				}
				if (ondone != null)
				{
					ondone(callback.Success);
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Updates the competition entry at index i with the player's own result. competitions must
	/// already have more than i entries, filled by GetCompetitionInfo, because the callback writes
	/// competitions[i] directly; only actId is sent.
	/// </summary>
	public static void GetMyRanking(bool isNeedWait, int actId,int i, Action<bool> ondone = null)
	{
		SetWaiting(isNeedWait);
		if (GameData.IsNeedPost)
		{
			Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
			{
				if (webCallBack == WebCallBackType.CanNotReceive)
				{
					webItem = new WebItem();
					webItem.A = "GetPlayerRanking";
					webItem.P = new JArray(actId);
					webItem.CallBack = (WebItem callback) =>
					{
						if (isNeedWait)
						{
							SetWaiting(false);
						}
						if (callback.Success)
						{
							JObject result = JObject.Parse(callback.content);
							string message = result["message"].ToString();
							if (message.Equals("hasMyRanking"))
							{
								CompetitionController.instance.hasMyRanking = true;
								// The result is read as a three-element array: rank, record time
								// and isFirst, in that order.
								CompetitionController.instance.competitions[i].playerRanking = JsonConvert.DeserializeObject<int>(result["result"][0].ToString());
								CompetitionController.instance.competitions[i].recordTime = JsonConvert.DeserializeObject<float>(result["result"][1].ToString());
								CompetitionController.instance.competitions[i].isFirst = JsonConvert.DeserializeObject<int>(result["result"][2].ToString());
							}
							else
							{
								CompetitionController.instance.hasMyRanking = false;
							}
						}
						if (ondone != null)
						{	
							ondone(callback.Success);
						}
					};

					WebManager.Ins.AddItem(webItem);
				}
				else
				{
					if (isNeedWait)
					{
						SetWaiting(false);
					}
					if (ondone != null)
					{
						ondone(false);
					}
				}
			});
		}
		else
		{
			webItem = new WebItem();
			webItem.A = "GetPlayerRanking";
			webItem.P = new JArray(actId);
			webItem.CallBack = (WebItem callback) =>
			{
				if (isNeedWait)
				{
					SetWaiting(false);
				}
				if (callback.Success)
				{
					JObject result = JObject.Parse(callback.content);
					string message = result["message"].ToString();
					if (message.Equals("hasMyRanking"))
					{
						CompetitionController.instance.hasMyRanking = true;
						CompetitionController.instance.competitions[i].playerRanking = JsonConvert.DeserializeObject<int>(result["result"][0].ToString());
						CompetitionController.instance.competitions[i].recordTime = JsonConvert.DeserializeObject<float>(result["result"][1].ToString());
						CompetitionController.instance.competitions[i].isFirst = JsonConvert.DeserializeObject<int>(result["result"][2].ToString());
					}
					else
					{
						CompetitionController.instance.hasMyRanking = false;
					}
				}
				if (ondone != null)
				{
					ondone(callback.Success);
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Loads rewards for finished competitions into CompetitionController.playerRewards; hasReward
	/// is true only when the message equals hasReward.
	/// </summary>
	public static void GetCompetitionReward(bool isNeedWait, Action<bool> ondone = null)
	{
		SetWaiting(isNeedWait);
		if (GameData.IsNeedPost)
		{
			Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
			{
				if (webCallBack == WebCallBackType.CanNotReceive)
				{
					webItem = new WebItem();
					webItem.A = "GetCompetitionReward";
					webItem.P = new JArray();
					webItem.CallBack = (WebItem callback) =>
					{
						if (isNeedWait)
						{
							SetWaiting(false);
						}
						if (callback.Success)
						{
							JObject result = JObject.Parse(callback.content);
							string message = result["message"].ToString();
							if (message.Equals("hasReward"))
							{
								CompetitionController.instance.hasReward = true;
								CompetitionController.instance.playerRewards = JsonConvert.DeserializeObject<CompetitionFinishReward[]>(result["result"].ToString());
							}
							else
							{
								CompetitionController.instance.hasReward = false;
							}
						}
						if (ondone != null)
						{	
							ondone(callback.Success);
						}
					};

					WebManager.Ins.AddItem(webItem);
				}
				else
				{
					if (isNeedWait)
					{
						SetWaiting(false);
					}
					if (ondone != null)
					{
						ondone(false);
					}
				}
			});
		}
		else
		{
			webItem = new WebItem();
			webItem.A = "GetCompetitionReward";
			webItem.P = new JArray();
			webItem.CallBack = (WebItem callback) =>
			{
				if (isNeedWait)
				{
					SetWaiting(false);
				}
				if (callback.Success)
				{
					JObject result = JObject.Parse(callback.content);
					string message = result["message"].ToString();
					if (message.Equals("hasReward"))
					{
						CompetitionController.instance.hasReward = true;
						CompetitionController.instance.playerRewards = JsonConvert.DeserializeObject<CompetitionFinishReward[]>(result["result"].ToString());
					}
					else
					{
						CompetitionController.instance.hasReward = false;
					}
				}
				if (ondone != null)
				{
					ondone(callback.Success);
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}


	/// <summary>
	/// Settles a competition race. Unlike CheckpointEnd, it adjusts allInfo before sending and
	/// copies the values into GameData and storage only when the request succeeds. On failure
	/// allInfo keeps the clamped counts and the used hire, while GameData and storage keep the old
	/// ones, and gold and diamonds are left unchanged.
	/// </summary>
	public static void CompetitionEnd(bool isNeedWait, int gold, int diamond, int motorindex, int weaponindex, Action<bool> ondone = null)
	{
		SetWaiting(isNeedWait);
		if (GameData.IsNeedPost)
		{
			Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
			{
				if (webCallBack == WebCallBackType.CanNotReceive)
				{
					// As in CheckpointEnd, prop 0 is skipped and negative counts become 0 in
					// allInfo.
					for (int i = 1; i < GameData.propCount; i++)
					{
						UserAllInfo.allInfo.propDatas[i].propCount = GameData.propDatas[i].propCount < 0 ? 0 : GameData.propDatas[i].propCount;
					}
					if (!UserAllInfo.allInfo.weaponDatas[weaponindex].isForever)
					{
						UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount = GameData.weaponDatas[weaponindex].weaponCount < 0 ? 0 : GameData.weaponDatas[weaponindex].weaponCount;
					}
					// Spends one hire: 1 becomes 0 and relocks the motor.
					if (UserAllInfo.allInfo.userMotorDatas[motorindex].isHired)
					{
						UserAllInfo.allInfo.userMotorDatas[motorindex].hiredTimes--;
						UserAllInfo.allInfo.userMotorDatas[motorindex].isHired = UserAllInfo.allInfo.userMotorDatas[motorindex].hiredTimes > 0;
						UserAllInfo.allInfo.userMotorDatas[motorindex].islock = UserAllInfo.allInfo.userMotorDatas[motorindex].isHired ? false : true;
					}
					webItem = new WebItem();
					webItem.A = "CompetitionEnd";
					// The payload ends with diamonds then prop 6, the reverse of CheckpointEnd,
					// and has no season, level, rank or task fields.
					webItem.P = new JArray(gold, UserAllInfo.allInfo.propDatas[1].propCount, UserAllInfo.allInfo.propDatas[2].propCount, 
					UserAllInfo.allInfo.propDatas[3].propCount, UserAllInfo.allInfo.propDatas[4].propCount, 
					UserAllInfo.allInfo.propDatas[5].propCount, motorindex, UserAllInfo.allInfo.userMotorDatas[motorindex].hiredTimes, 
					weaponindex, UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount, 
					UserAllInfo.allInfo.userMotorDatas[motorindex].islock, diamond, UserAllInfo.allInfo.propDatas[6].propCount);

					webItem.CallBack = (WebItem callback) =>
					{
						if (isNeedWait)
						{
							SetWaiting(false);
						}
						if (callback.Success)
						{
							// Copying back happens only on success, so GameData changes only after
							// the server has answered.
							for (int i = 0; i < GameData.propCount; i++)
							{
								GameData.propDatas[i].propCount = UserAllInfo.allInfo.propDatas[i].propCount;
								CommonUtil.SetDataInt("Prop" + i + "Count", GameData.propDatas[i].propCount);
							}
							for (int i = 0; i < GameData.weaponCount; i++)
							{
								GameData.weaponDatas[i].weaponCount = UserAllInfo.allInfo.weaponDatas[i].weaponCount;
								CommonUtil.SetDataInt("Weapon" + i + "Count", GameData.weaponDatas[i].weaponCount);
							}
							GameData.motorDatas[motorindex].hiredTimes = UserAllInfo.allInfo.userMotorDatas[motorindex].hiredTimes;
							GameData.motorDatas[motorindex].isHired = UserAllInfo.allInfo.userMotorDatas[motorindex].isHired;
							GameData.motorDatas[motorindex].isLock = UserAllInfo.allInfo.userMotorDatas[motorindex].islock;
							// Gold and diamonds are applied only here, on success.
							GameData.goldCount = UserAllInfo.allInfo.gold = gold;
							GameData.diamondCount = UserAllInfo.allInfo.diamond = diamond;
							CommonUtil.SetDataInt("Motor" + motorindex + "HiredTimes", GameData.motorDatas[motorindex].hiredTimes);
							CommonUtil.SetDataBool("Motor" + motorindex + "Hired", GameData.motorDatas[motorindex].isHired);
							CommonUtil.SetDataBool("Motor" + motorindex + "Lock", GameData.motorDatas[motorindex].isLock);
							CommonUtil.SetDataInt("GoldCount", gold);
							CommonUtil.SetDataInt("DiamondCount", diamond);
						}
						if (ondone != null)
						{	
							ondone(callback.Success);
						}
					};

					WebManager.Ins.AddItem(webItem);
				}
				else
				{
					if (isNeedWait)
					{
						SetWaiting(false);
					}
					if (ondone != null)
					{
						ondone(false);
					}
				}
			});
		}
		else
		{
			// Same adjustment as the deferred branch, done immediately because no upload comes
			// first.
			for (int i = 1; i < GameData.propCount; i++)
			{
				UserAllInfo.allInfo.propDatas[i].propCount = GameData.propDatas[i].propCount < 0 ? 0 : GameData.propDatas[i].propCount;
			}
			if (!UserAllInfo.allInfo.weaponDatas[weaponindex].isForever)
			{
				UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount = GameData.weaponDatas[weaponindex].weaponCount < 0 ? 0 : GameData.weaponDatas[weaponindex].weaponCount;
			}
			if (UserAllInfo.allInfo.userMotorDatas[motorindex].isHired)
			{
				UserAllInfo.allInfo.userMotorDatas[motorindex].hiredTimes--;
				UserAllInfo.allInfo.userMotorDatas[motorindex].isHired = UserAllInfo.allInfo.userMotorDatas[motorindex].hiredTimes > 0;
				UserAllInfo.allInfo.userMotorDatas[motorindex].islock = UserAllInfo.allInfo.userMotorDatas[motorindex].isHired ? false : true;
			}
			webItem = new WebItem();
			webItem.A = "CompetitionEnd";
			webItem.P = new JArray(gold, UserAllInfo.allInfo.propDatas[1].propCount, UserAllInfo.allInfo.propDatas[2].propCount, 
			UserAllInfo.allInfo.propDatas[3].propCount, UserAllInfo.allInfo.propDatas[4].propCount, 
			UserAllInfo.allInfo.propDatas[5].propCount, motorindex, UserAllInfo.allInfo.userMotorDatas[motorindex].hiredTimes, 
			weaponindex, UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount, 
			UserAllInfo.allInfo.userMotorDatas[motorindex].islock, diamond, UserAllInfo.allInfo.propDatas[6].propCount);

			webItem.CallBack = (WebItem callback) =>
			{
				if (isNeedWait)
				{
					SetWaiting(false);
				}
				if (callback.Success)
				{
					for (int i = 0; i < GameData.propCount; i++)
					{
						GameData.propDatas[i].propCount = UserAllInfo.allInfo.propDatas[i].propCount;
						CommonUtil.SetDataInt("Prop" + i + "Count", GameData.propDatas[i].propCount);
					}
					for (int i = 0; i < GameData.weaponCount; i++)
					{
						GameData.weaponDatas[i].weaponCount = UserAllInfo.allInfo.weaponDatas[i].weaponCount;
						CommonUtil.SetDataInt("Weapon" + i + "Count", GameData.weaponDatas[i].weaponCount);
					}
					GameData.motorDatas[motorindex].hiredTimes = UserAllInfo.allInfo.userMotorDatas[motorindex].hiredTimes;
					GameData.motorDatas[motorindex].isHired = UserAllInfo.allInfo.userMotorDatas[motorindex].isHired;
					GameData.motorDatas[motorindex].isLock = UserAllInfo.allInfo.userMotorDatas[motorindex].islock;
					GameData.goldCount = UserAllInfo.allInfo.gold = gold;
					GameData.diamondCount = UserAllInfo.allInfo.diamond = diamond;
					CommonUtil.SetDataInt("Motor" + motorindex + "HiredTimes", GameData.motorDatas[motorindex].hiredTimes);
					CommonUtil.SetDataBool("Motor" + motorindex + "Hired", GameData.motorDatas[motorindex].isHired);
					CommonUtil.SetDataBool("Motor" + motorindex + "Lock", GameData.motorDatas[motorindex].isLock);
					CommonUtil.SetDataInt("GoldCount", gold);
					CommonUtil.SetDataInt("DiamondCount", diamond);
				}
				if (ondone != null)
				{
					ondone(callback.Success);
				}
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Sends each entry of calculatedRewardInfo.rewardInfo as one element of P, in list order; an
	/// empty list sends an empty array. No local currency or item counts change in this method.
	/// </summary>
	public static void GetAward(bool isNeedWait, CalculatedRewardInfo calculatedRewardInfo, Action<bool> ondone = null)
	{
		SetWaiting(isNeedWait);
		if (GameData.IsNeedPost)
		{
            Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
            {
                if (webCallBack == WebCallBackType.CanNotReceive)
                {
					// In this branch the array is built inside the upload callback, so it reflects
					// rewardInfo when the upload finishes, not when GetAward was called.
					JArray paraJArray = new JArray();
					for (int i = 0; i < calculatedRewardInfo.rewardInfo.Count; i++)
					{
						paraJArray.Add(calculatedRewardInfo.rewardInfo[i]);
					}
                    webItem = new WebItem();
                    webItem.A = "GetAward";
                    webItem.P = paraJArray;
                    webItem.CallBack = (WebItem callback) =>
                    {
						if (isNeedWait)
						{
							SetWaiting(false);
						}
                        if (callback.Success)
                        {

                        }
                        if (ondone != null)
                        {
                            ondone(callback.Success);
                        }
                    };
                    WebManager.Ins.AddItem(webItem);
                }
                else
                {
					if (isNeedWait)
					{
						SetWaiting(false);
					}
                    if (ondone != null)
                    {
                        ondone(false);
                    }
                }
            });
		}
		else
		{
			JArray paraJArray = new JArray();
			for (int i = 0; i < calculatedRewardInfo.rewardInfo.Count; i++)
			{
				paraJArray.Add(calculatedRewardInfo.rewardInfo[i]);
			}
			webItem = new WebItem();
			webItem.A = "GetAward";
			webItem.P = paraJArray;
			webItem.CallBack = (WebItem callback) =>
			{
				if (isNeedWait)
				{
					SetWaiting(false);
				}
				if (callback.Success)
				{

				}
				if (ondone != null)
				{
					ondone(callback.Success);
				}
			};
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Loads notices into NoticeController. Unlike the competition readers, it calls
	/// SetWaiting(false) even when isNeedWait was false, and does so after ondone.
	/// </summary>
	public static void GetNoticeInfo(bool isNeedWait, Action<bool> ondone = null)
	{
		SetWaiting(isNeedWait);
		if (GameData.IsNeedPost)
		{
			Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
			{
				if (webCallBack == WebCallBackType.CanNotReceive)
				{
					webItem = new WebItem();
					webItem.A = "GetNoticeInfo";
					webItem.P = new JArray();
					webItem.CallBack = (WebItem callback) =>
					{
						if (callback.Success)
						{
							JObject result = JObject.Parse(callback.content);
							string message = result["message"].ToString();
							// The expected message contains a space, unlike the camel-case
							// messages used by the other calls.
							if (message.Equals("has notice"))
							{
								NoticeController.instance.hasNoticeInfo = true;
								NoticeController.instance.noticeDatas = JsonConvert.DeserializeObject<NoticeData[]>(result["result"].ToString());
							}
							else
							{
								NoticeController.instance.hasNoticeInfo = false;
							}
						}
						if (ondone != null)
						{
							ondone(callback.Success);
						}
						// Runs after ondone, so a dialog shown by code inside ondone is closed
						// here.
						SetWaiting(false);
					};
					
					WebManager.Ins.AddItem(webItem);
				}
				else
				{
					SetWaiting(false);
					if (ondone != null)
					{
						ondone(false);
					}
				}
			});
		}
		else
		{
			webItem = new WebItem();
			webItem.A = "GetNoticeInfo";
			webItem.P = new JArray();
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.Success)
				{
					JObject result = JObject.Parse(callback.content);
					string message = result["message"].ToString();
					if (message.Equals("has notice"))
					{
						NoticeController.instance.hasNoticeInfo = true;
						NoticeController.instance.noticeDatas = JsonConvert.DeserializeObject<NoticeData[]>(result["result"].ToString());
					}
					else
					{
						NoticeController.instance.hasNoticeInfo = false;
					}
				}
				if (ondone != null)
				{
					ondone(callback.Success);
				}
				SetWaiting(false);
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Reads the player's nickname into CompetitionController; the dialog is hidden after ondone,
	/// as in GetNoticeInfo.
	/// </summary>
	public static void GetNickName(bool isNeedWait, Action<bool> ondone = null)
	{
		SetWaiting(isNeedWait);
		if (GameData.IsNeedPost)
		{
			Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
			{
				if (webCallBack == WebCallBackType.CanNotReceive)
				{
					webItem = new WebItem();
					webItem.A = "GetNickName";
					webItem.P = new JArray();
					webItem.CallBack = (WebItem callback) =>
					{
						if (callback.Success)
						{
							JObject result = JObject.Parse(callback.content);
							string message = result["message"].ToString();
							if (message.Equals("hasNickName"))
							{
								// Set only on hasNickName. Any other message leaves the stored
								// name unchanged and clears no flag.
								CompetitionController.instance.nickName = result["result"].ToString();
							}
						}
						if (ondone != null)
						{
							ondone(callback.Success);
						}
						SetWaiting(false);
					};

					WebManager.Ins.AddItem(webItem);
				}
				else
				{
					SetWaiting(false);
					if (ondone != null)
					{
						ondone(false);
					}
				}
			});
		}
		else
		{
			webItem = new WebItem();
			webItem.A = "GetNickName";
			webItem.P = new JArray();
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.Success)
				{
					JObject result = JObject.Parse(callback.content);
					string message = result["message"].ToString();
					if (message.Equals("hasNickName"))
					{
						CompetitionController.instance.nickName = result["result"].ToString();
					}
				}
				if (ondone != null)
				{
					ondone(callback.Success);
				}
				SetWaiting(false);
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Submits a nickname. On success, the message existNickName sets GameData.existNickName and
	/// keeps the old name; any other message clears that flag and stores nickName in allInfo and
	/// CompetitionController. ondone receives the request's success, so callers check existNickName
	/// to tell the two outcomes apart.
	/// </summary>
	public static void PostNickName(bool isNeedWait, string nickName, Action<bool> ondone = null)
	{
		SetWaiting(isNeedWait);
		if (GameData.IsNeedPost)
		{
			Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
			{
				if (webCallBack == WebCallBackType.CanNotReceive)
				{
					webItem = new WebItem();
					webItem.A = "PostNickName";
					webItem.P = new JArray(nickName);
					webItem.CallBack = (WebItem callback) =>
					{
						if (callback.Success) {
						JObject result = JObject.Parse(callback.content);
						string message = result["message"].ToString();
						// The name is stored only when this message is absent; local storage is
						// not written.
						if (message.Equals("existNickName"))
						{
							GameData.existNickName = true;
						}
						else {
							GameData.existNickName = false;
							UserAllInfo.allInfo.nickname = CompetitionController.instance.nickName = nickName;
						}
						}
						if (callback.Success)
						{

						}
						// ondone receives transport success; an existing name still reports true
						// here.
						if (ondone != null)
						{
							ondone(callback.Success);
						}
						SetWaiting(false);
					};

					WebManager.Ins.AddItem(webItem);
				}
				else
				{
					SetWaiting(false);
					if (ondone != null)
					{
						ondone(false);
					}
				}
			});
		}
		else
		{
			webItem = new WebItem();
			webItem.A = "PostNickName";
			webItem.P = new JArray(nickName);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.Success) {
				JObject result = JObject.Parse(callback.content);
				string message = result["message"].ToString();
				if (message.Equals("existNickName"))
				{
					GameData.existNickName = true;
				}
				else {
					GameData.existNickName = false;
					UserAllInfo.allInfo.nickname = CompetitionController.instance.nickName = nickName;
				}
				}
				if (callback.Success)
				{
				}
				if (ondone != null)
				{
					ondone(callback.Success);
				}
				SetWaiting(false);
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Submits an exchange code. On success, the message hasExchangeCode fills exchangeRewardsArray
	/// with an int array and sets GameData.hasExchangeReward; any other message clears the flag and
	/// leaves the array as it was.
	/// </summary>
	public static void PostExchangeCode(bool isNeedWait, string exchangeCode, Action<bool> ondone = null)
	{
		SetWaiting(isNeedWait);
		if (GameData.IsNeedPost)
		{
			Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
			{
				if (webCallBack == WebCallBackType.CanNotReceive)
				{
					webItem = new WebItem();
					webItem.A = "PostExchangeCode";
					webItem.P = new JArray(exchangeCode);
					webItem.CallBack = (WebItem callback) =>
					{
						if (callback.Success)
						{
							JObject result = JObject.Parse(callback.content);
							string message = result["message"].ToString();
							if (message.Equals("hasExchangeCode"))
							{
								// The result must deserialize as a JSON array of integers,
								// otherwise the callback throws before ondone.
								CompetitionController.instance.exchangeRewardsArray = JsonConvert.DeserializeObject<int[]>(result["result"].ToString());
								GameData.hasExchangeReward = true;
							}
							else
							{
								GameData.hasExchangeReward = false;
							}
						}
						if (ondone != null)
						{
							ondone(callback.Success);
						}
						SetWaiting(false);
					};

					WebManager.Ins.AddItem(webItem);
				}
				else
				{
					SetWaiting(false);
					if (ondone != null)
					{
						ondone(false);
					}
				}
			});
		}
		else
		{
			webItem = new WebItem();
			webItem.A = "PostExchangeCode";
			webItem.P = new JArray(exchangeCode);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.Success)
				{
					JObject result = JObject.Parse(callback.content);
					string message = result["message"].ToString();
					if (message.Equals("hasExchangeCode"))
					{
						CompetitionController.instance.exchangeRewardsArray = JsonConvert.DeserializeObject<int[]>(result["result"].ToString());
						GameData.hasExchangeReward = true;
					}
					else
					{
						GameData.hasExchangeReward = false;
					}
				}
				if (ondone != null)
				{
					ondone(callback.Success);
				}
				SetWaiting(false);
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Sends two strings in the order tel, address and reports only whether the request succeeded;
	/// the response body is not read.
	/// </summary>
	public static void PostTelAndAddress(bool isNeedWait, string tel, string address, Action<bool> ondone = null)
	{
		SetWaiting(isNeedWait);
		if (GameData.IsNeedPost)
		{
			Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
			{
				if (webCallBack == WebCallBackType.CanNotReceive)
				{
					webItem = new WebItem();
					webItem.A = "PostTelAndAddress";
					webItem.P = new JArray(tel, address);
					webItem.CallBack = (WebItem callback) =>
					{
						if (callback.Success)
						{
							
						}
						if (ondone != null)
						{
							ondone(callback.Success);
						}
						SetWaiting(false);
					};

					WebManager.Ins.AddItem(webItem);
				}
				else
				{
					SetWaiting(false);
					if (ondone != null)
					{
						ondone(false);
					}
				}
			});
		}
		else
		{
			webItem = new WebItem();
			webItem.A = "PostTelAndAddress";
			webItem.P = new JArray(tel, address);
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.Success)
				{
				}
				if (ondone != null)
				{
					ondone(callback.Success);
				}
				SetWaiting(false);
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}

	/// <summary>
	/// Reads the stored contact details into CompetitionController.telAndAddress without checking
	/// the message field.
	/// </summary>
	public static void GetTelAndAddress(bool isNeedWait, Action<bool> ondone = null)
	{
		SetWaiting(isNeedWait);
		if (GameData.IsNeedPost)
		{
			Client.ClientLogin.ins.TryToPostAllData((WebCallBackType webCallBack) =>
			{
				if (webCallBack == WebCallBackType.CanNotReceive)
				{
					webItem = new WebItem();
					webItem.A = "GetTelAndAddress";
					webItem.P = new JArray();
					webItem.CallBack = (WebItem callback) =>
					{
						if (callback.Success)
						{
							JObject result = JObject.Parse(callback.content);
							// A response without a result key throws inside the callback, and then
							// neither ondone nor SetWaiting(false) runs.
							CompetitionController.instance.telAndAddress = JsonConvert.DeserializeObject<TelAndAddress>(result["result"].ToString());
						}
						if (ondone != null)
						{
							ondone(callback.Success);
						}
						SetWaiting(false);
					};
					
					WebManager.Ins.AddItem(webItem);
				}
				else
				{
					SetWaiting(false);
					if (ondone != null)
					{
						ondone(false);
					}
				}
			});
		}
		else
		{
			webItem = new WebItem();
			webItem.A = "GetTelAndAddress";
			webItem.P = new JArray();
			webItem.CallBack = (WebItem callback) =>
			{
				if (callback.Success)
				{
					JObject result = JObject.Parse(callback.content);
					CompetitionController.instance.telAndAddress = JsonConvert.DeserializeObject<TelAndAddress>(result["result"].ToString());
				}
				if (ondone != null)
				{
					ondone(callback.Success);
				}
				SetWaiting(false);
			};
			
			WebManager.Ins.AddItem(webItem);
		}
	}
}
