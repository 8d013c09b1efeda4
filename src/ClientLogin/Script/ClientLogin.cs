/*
 * Starts the game for a player identified by the device. On start it reads device identifiers,
 * checks the network, and then either sends a Login request or falls back to local data. The
 * server reply decides whether local data is uploaded, the server copy is downloaded through
 * GetAllInfo, or local storage is loaded; every path ends in logoController.StartGame. Player
 * state lives in the shared UserAllInfo.allInfo object, and the static Load and Set methods copy
 * it to and from key-value storage through CommonUtil. A failed upload sets a persisted isNeedPost
 * flag, and a 180-second Invoke loop retries until PostAllInfo succeeds.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Collections;
using Client;
using AllInfo;

namespace Client
{
    public class ClientLogin : MonoBehaviour
    {
        /// <summary>
        /// 控制器
        /// </summary>
        public LogoController logoController;
        /// <summary>
        /// 进度条
        /// </summary>
        public GameObject ProgressBar;
        /// <summary>
        /// 没有网弹窗
        /// </summary>
        public GameObject NoConnectTip;

        /// <summary>
        /// Filled from the Android helper in Start, then copied into allInfo.phone by Login and
        /// ContinueEnter.
        /// </summary>
        private string phoneNum;
        /// <summary>
        /// Awake sets this to the most recently awakened instance, and other code reaches the login
        /// object through it.
        /// </summary>
        public static ClientLogin ins;

        /// <summary>
        /// Sent as allInfo.username. When the Android helper returns empty for both identifiers,
        /// Start replaces this with Unity's deviceUniqueIdentifier.
        /// </summary>
        public string IMSI;
        /// <summary>
        /// Sent as allInfo.pwd. It can stay empty when only the fallback identifier is in use.
        /// </summary>
        public string IMEI;

        private void Awake()
        {
            ins = this;
        }

        private void Start()
        {
            // Keeps this object alive across scene loads, so the Invoke-based upload retries and
            // pending web callbacks still have their target after the game scene starts.
            DontDestroyOnLoad(gameObject);

            // Reads the identifiers from a Java helper class through JNI; the using block disposes
            // the Java class reference after the three calls.
            using (AndroidJavaClass cls = new AndroidJavaClass("com.evlero.Common.CommonUtil"))
            {
                IMSI = cls.CallStatic<string>("getIMSI");
                IMEI = cls.CallStatic<string>("getIMEI");
                phoneNum = cls.CallStatic<string>("getPhoneNumber");
            }
            // The fallback applies only when both values are empty. For example, an empty IMSI
            // with an IMEI present keeps IMSI empty and still logs in with the IMEI as pwd.
            if (string.IsNullOrEmpty(IMSI) && string.IsNullOrEmpty(IMEI))
            {
                IMSI = SystemInfo.deviceUniqueIdentifier;
            }
            Debug.Log("IMSI : " + IMSI);
            // Login is attempted only after the identifiers are in place, because Login and
            // ContinueEnter copy them into allInfo.
            TryLogin();
        }

        /// <summary>
        /// Entry point for a login attempt, and it can be called again. It hides the no-connection
        /// popup first so a repeated attempt starts clean, then shows the popup again only if there
        /// is no network.
        /// </summary>
        public void TryLogin()
        {
            NoConnectTip.SetActive(false);
            if (!InterfaceForServer.isNetworkConnected())
                NoConnectTip.SetActive(true);
            else
                Login();
        }

        /// <summary>
        /// A failed login is handled the same way as the player choosing to continue offline.
        /// </summary>
        public void DoLoginFail()
        {
            ContinueEnter();
        }

        /// <summary>
        /// 不重新连网，继续游戏
        /// </summary>
        public void ContinueEnter()
        {
            // Offline entry: the game starts from local storage and an upload is scheduled,
            // because the server copy may be behind the device.
            NoConnectTip.SetActive(false);
            // This only turns the progress bar on; nothing here turns it off.
            if (!ProgressBar.activeInHierarchy)
            {
                ProgressBar.SetActive(true);
            }
            UserAllInfo.allInfo.username = IMSI;
            UserAllInfo.allInfo.pwd = IMEI;
            UserAllInfo.allInfo.phone = phoneNum;
            // Local data must be loaded before StartGame so the game opens with the stored
            // progress.
            LoadLocalData();
            logoController.StartGame();
            // Marks data as needing upload and schedules a retry in 180 seconds, so progress made
            // offline reaches the server later.
            TryInvokePostAllInfo();
        }


        private void Login()
        {
            // Shows progress while the request is in flight. The identifiers are written into
            // allInfo before the request so that this request and any later upload carry them.
            ProgressBar.SetActive(true);
            UserAllInfo.allInfo.username = IMSI;
            UserAllInfo.allInfo.pwd = IMEI;
            UserAllInfo.allInfo.phone = phoneNum;

            //第一次开启或者连接不上服务器的情况下需要等检测到服务器没有数据的情况下才上传；
            GameData.IsNeedPost = CommonUtil.GetDataBool("isNeedPost", false);//如果连接不上服务器，该值设为true，连上服务器后上传数据，需要把该值改回false
            // The Login request carries no parameters; its callback decides which data source is
            // used.
            var item = new WebItem
            {
                A = "Login",
                P = new JArray(),
                CallBack = (callback) =>
                {
                    // Any callback type other than Normal falls through to the offline path in
                    // ContinueEnter.
                    if (callback.CallBackType == WebCallBackType.Normal)
                    {
                        var jsonData = JObject.Parse(callback.content);
                        // The reply is parsed as JSON with a message field, and its value chooses
                        // between uploading and downloading.
                        var message = jsonData["message"].ToString();
                        // Local data is uploaded when the server has none, or when an earlier
                        // upload never succeeded (isNeedPost persisted as true). In both cases the
                        // local copy replaces the server's.
                        if (message.Equals("not exist") || GameData.IsNeedPost)
                        {
                            //该玩家在后台没有数据则发送本地数据到后台保存
                            LoadLocalData();
                            // The game starts as soon as the upload answers, whether it succeeded
                            // or not; PostAllInfo schedules its own retry on failure.
                            TryToPostAllData((callBackType) =>
                            {
                                logoController.StartGame();
                            });
                        }
                        else
                        {
                            // The stored flag defaults to true. On first entry the server copy is
                            // fetched; otherwise local storage is used.
                            if (CommonUtil.GetDataBool("isFirstIntoGame", true))
                            {
                                //如果是第一次开启游戏，那么读取后台存储数据
                                GetAllInfo();
                            }
                            else
                            {
                                LoadLocalData();
                                logoController.StartGame();
                            }
                        }
                    }
                    else
                    {
                        ContinueEnter();
                    }
                }
            };
            // Each request is also stored in InterfaceForServer.webItem before it is queued on
            // WebManager, and all three request methods do the same.
            InterfaceForServer.webItem = item;
            WebManager.Ins.AddItem(item);
        }
        /// <summary>
        /// 重新发送未发送成功的NeedPost请求
        /// </summary>
        /// <param name="next"></param>
        public void TryToPostAllData(System.Action<WebCallBackType> next = null)
        {
            // Cancels any pending timed retry so it cannot fire and send a second upload alongside
            // this one.
            if (IsInvoking("InvokePostAllInfo"))
                CancelInvoke("InvokePostAllInfo");
            StartCoroutine(PostLocalData(next));
        }
        /// <summary>
        /// 读取本地数据并发送
        /// </summary>
        /// <param name="next"></param>
        /// <returns></returns>
        public IEnumerator PostLocalData(System.Action<WebCallBackType> next = null)
        {
            // PostAllInfo runs on the coroutine's first step, before the one-frame yield, so the
            // request is queued in the same frame StartCoroutine was called.
            PostAllInfo(next);
            yield return null;
        }
        /// <summary>
        /// 向后台储存数据
        /// </summary>
        /// <param name="next">回调方法</param>
        public void PostAllInfo(System.Action<WebCallBackType> next = null)
        {
            // The whole allInfo object is serialized to one JSON string and sent as the single
            // request parameter.
            var item = new WebItem
            {
                A = "PostAllInfo",
                P = new JArray(JsonConvert.SerializeObject(UserAllInfo.allInfo)),
                CallBack = (callback) =>
                {
                    // Success clears the persisted isNeedPost flag and stops retries. Failure
                    // schedules the 180-second retry again, so the loop continues until one upload
                    // succeeds.
                    if (callback.Success)
                    {
                        CancelInvokePostAllInfo();
                    }
                    else
                    {
                        TryInvokePostAllInfo();
                    }
                    // next receives the callback type in both cases, so callers carry on even
                    // after a failed upload.
                    if (next != null)
                        next(callback.CallBackType);
                }
            };
            InterfaceForServer.webItem = item;
            WebManager.Ins.AddItem(item);
        }
        /// <summary>
        /// 每隔一段时间重发一次向后台储存数据的请求
        /// </summary>
        public void TryInvokePostAllInfo()
        {
            // The flag is kept both in memory and in storage. That way an unsent upload survives a
            // restart and is picked up by Login's isNeedPost check.
            GameData.IsNeedPost = true;
            CommonUtil.SetDataBool("isNeedPost", true);
            // Cancelling first keeps at most one retry pending. Calling this repeatedly pushes the
            // retry back to 180 seconds after the latest call.
            if (IsInvoking("InvokePostAllInfo"))
                CancelInvoke("InvokePostAllInfo");
            Invoke("InvokePostAllInfo", 180f);
        }
        /// <summary>
        /// 重发储存数据请求
        /// </summary>
        public void InvokePostAllInfo()
        {
            // Without a network the retry is rescheduled instead of attempted, so connectivity is
            // checked again every 180 seconds.
            if (InterfaceForServer.isNetworkConnected())
            {
                if (IsInvoking("InvokePostAllInfo"))
                    CancelInvoke("InvokePostAllInfo");
                TryToPostAllData();
            }
            else
            {
                TryInvokePostAllInfo();
            }
        }
        /// <summary>
        /// 停止重发储存数据请求，一般在成功向后台保存玩家数据之后停止
        /// </summary>
        public void CancelInvokePostAllInfo()
        {
            // Clears the flag in memory and in storage, so the next Login no longer forces an
            // upload.
            GameData.IsNeedPost = false;
            CommonUtil.SetDataBool("isNeedPost", false);
            if (IsInvoking("InvokePostAllInfo"))
                CancelInvoke("InvokePostAllInfo");
        }

        /// <summary>
        /// 从服务器获取存储数据
        /// </summary>
        public void GetAllInfo()
        {
            var item = new WebItem
            {
                A = "GetAllInfo",
                P = new JArray(),
                CallBack = (callback) =>
                {
                    if (callback.Success)
                    {
                        var jsonData = JObject.Parse(callback.content);
                        // Replaces allInfo with a new object built from the result field.
                        // Everything set earlier on the old object, including the identifiers, now
                        // comes from the server copy.
                        UserAllInfo.allInfo = JsonConvert.DeserializeObject<UserAllDatas>(jsonData["result"].ToString());
                        //存到本地
                        SetLocalData();
                        //进入游戏
                        logoController.StartGame();
                    }
                    else
                    {
                        // A failed fetch falls back to local data and schedules an upload through
                        // ContinueEnter.
                        ContinueEnter();
                    }
                }
            };
            InterfaceForServer.webItem = item;
            WebManager.Ins.AddItem(item);
        }

        #region 数据存取

        /// <summary>
        /// Rebuilds every section of allInfo from local storage. Each loader allocates fresh
        /// fixed-size arrays, so earlier contents are discarded.
        /// </summary>
        public static void LoadLocalData()
        {
            LoadLocalStoreData();
            LoadLocalPropData();
            LoadLocalWeaponData();
            LoadLocalMotorData();
            LoadLocalLevelData();
            LoadLocalMissionData();
            LoadLocalSettingData();
        }

        /// <summary>
        /// Writes every section back to storage. The arrays must have the sizes the loaders create
        /// (7 props, 4 weapons, 11 motors with 4 units each, 6 seasons of 6 checkpoints with 2
        /// tasks each, 10 missions), or indexing goes out of range. Star counts are not stored.
        /// </summary>
        public static void SetLocalData()
        {
            SetLocalStoreData();
            SetLocalPropData();
            SetLocalWeaponData();
            SetLocalMotorData();
            SetLocalLevelData();
            SetLocalMissionData();
            SetLocalSettingData();
        }

        /// <summary>
        /// 读取商店内保存的数据
        /// </summary>
        public static void LoadLocalStoreData()
        {
            // Missing keys fall back to empty or zero values, which is what a fresh install gets.
            UserAllInfo.allInfo.nickname = CommonUtil.GetDataString("NickName", string.Empty);
            UserAllInfo.allInfo.loginCount = CommonUtil.GetDataInt("LoginCount", 0);
            // The getreward date fields are stored under the LoginYear, LoginWeekOfYear and
            // LoginDayOfWeek keys, and SetLocalStoreData uses the same keys.
            UserAllInfo.allInfo.getrewardyear = CommonUtil.GetDataInt("LoginYear", 0);
            UserAllInfo.allInfo.getrewardweekofyear = CommonUtil.GetDataInt("LoginWeekOfYear", 0);
            UserAllInfo.allInfo.getrewarddayofweek = CommonUtil.GetDataInt("LoginDayOfWeek", 0);
            UserAllInfo.allInfo.gold = CommonUtil.GetDataInt("GoldCount", 0);
            UserAllInfo.allInfo.diamond = CommonUtil.GetDataInt("DiamondCount", 0);
        }

        /// <summary>
        /// 读取本地储存的道具数据
        /// </summary>
        public static void LoadLocalPropData()
        {
            // Keys follow the pattern Prop{i}Count and Prop{i}Free; a missing Free flag defaults
            // to true.
            UserAllInfo.allInfo.propDatas = new AllInfo.PropDatas[7];
            for (int i = 0; i < 7; i++)
            {
                UserAllInfo.allInfo.propDatas[i] = new AllInfo.PropDatas();
                UserAllInfo.allInfo.propDatas[i].index = i;
                UserAllInfo.allInfo.propDatas[i].propCount = CommonUtil.GetDataInt("Prop" + i + "Count", 0);
                UserAllInfo.allInfo.propDatas[i].isFree = CommonUtil.GetDataBool("Prop" + i + "Free", true);
            }
        }
        /// <summary>
        /// 读取本地储存的武器数据
        /// </summary>
        public static void LoadLocalWeaponData()
        {
            UserAllInfo.allInfo.weaponDatas = new AllInfo.WeaponDatas[4];
            for (int i = 0; i < 4; i++)
            {
                UserAllInfo.allInfo.weaponDatas[i] = new AllInfo.WeaponDatas();
                UserAllInfo.allInfo.weaponDatas[i].index = i;
                UserAllInfo.allInfo.weaponDatas[i].weaponCount = CommonUtil.GetDataInt("Weapon" + i + "Count", 0);
                // Weapon 0 is always permanent, whatever storage holds.
                UserAllInfo.allInfo.weaponDatas[i].isForever = i == 0 ? true : CommonUtil.GetDataBool("Weapon" + i + "Forever", false);
                // The show index ends at the highest owned weapon, and weapon 0 always qualifies.
                // For example, counts {0,2,0,0} with no other permanent weapon give index 1.
                if (UserAllInfo.allInfo.weaponDatas[i].weaponCount > 0 || UserAllInfo.allInfo.weaponDatas[i].isForever)
                    UserAllInfo.allInfo.weaponShowIndex = i;
            }
        }
        /// <summary>
        /// 读取本地储存的车辆数据
        /// </summary>
        public static void LoadLocalMotorData()
        {
            UserAllInfo.allInfo.userMotorDatas = new AllInfo.MotorDatas[11];
            for (int i = 0; i < 11; i++)
            {
                UserAllInfo.allInfo.userMotorDatas[i] = new AllInfo.MotorDatas();
                UserAllInfo.allInfo.userMotorDatas[i].index = i;
                // Motor 0 is always unlocked; other motors default to locked when nothing is
                // stored.
                UserAllInfo.allInfo.userMotorDatas[i].islock = i == 0 ? false : CommonUtil.GetDataBool("Motor" + i + "Lock", true);
                UserAllInfo.allInfo.userMotorDatas[i].isHired = CommonUtil.GetDataBool("Motor" + i + "Hired", false);
                UserAllInfo.allInfo.userMotorDatas[i].hiredTimes = CommonUtil.GetDataInt("Motor" + i + "HiredTimes", 0);
                // The hired flag read just above is replaced by hiredTimes > 0, so the hire count
                // decides it.
                UserAllInfo.allInfo.userMotorDatas[i].isHired = UserAllInfo.allInfo.userMotorDatas[i].hiredTimes > 0;
                UserAllInfo.allInfo.userMotorDatas[i].isHandsel = CommonUtil.GetDataBool("Motor" + i + "Handsel", false);

                // Each motor has four upgrade units, each with a grade that defaults to 0.
                UserAllInfo.allInfo.userMotorDatas[i].MotorUnits = new AllInfo.MotorUnitsDatas[4];
                for (int j = 0; j < 4; j++)
                {
                    UserAllInfo.allInfo.userMotorDatas[i].MotorUnits[j] = new AllInfo.MotorUnitsDatas();
                    UserAllInfo.allInfo.userMotorDatas[i].MotorUnits[j].index = j;
                    UserAllInfo.allInfo.userMotorDatas[i].MotorUnits[j].unitGrade = CommonUtil.GetDataInt("Motor" + i + "Unit" + j, 0);
                }
            }
            UserAllInfo.allInfo.motorShowIndex = CommonUtil.GetDataInt("MotorShowIndex", 0);
        }
        /// <summary>
        /// 读取本地储存的关卡数据
        /// </summary>
        public static void LoadLocalLevelData()
        {
            UserAllInfo.allInfo.seasonDatas = new AllInfo.SeasonDatas[6];
            // Reset before summing so that reloading does not add to an old total.
            UserAllInfo.allInfo.allStarCount = 0;
            for (int i = 0; i < 6; i++)
            {
                UserAllInfo.allInfo.seasonDatas[i] = new AllInfo.SeasonDatas();
                UserAllInfo.allInfo.seasonDatas[i].index = i;
                // Season 0 is always unlocked.
                UserAllInfo.allInfo.seasonDatas[i].isLock = i == 0 ? false : CommonUtil.GetDataBool("Season" + i + "Lock", true);
                UserAllInfo.allInfo.seasonDatas[i].starCount = 0;

                UserAllInfo.allInfo.seasonDatas[i].checkpointDatas = new AllInfo.CheckpointDatas[6];
                for (int j = 0; j < 6; j++)
                {
                    UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j] = new AllInfo.CheckpointDatas();
                    UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].index = j;
                    UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].starCount = 0;
                    UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].recordTime = CommonUtil.GetDataFloat("Season" + i + "Level" + j + "RecordTime", 0);
                    UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].playerRank = CommonUtil.GetDataInt("Season" + i + "Level" + j + "Rank", 0);
                    // Rank 1 to 3 earns 4 minus rank stars (1st gets 3, 2nd gets 2, 3rd gets 1);
                    // rank 0 or a rank above 3 earns none.
                    UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].starCount += UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].playerRank <= 3 && UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].playerRank >= 1 ? 4 - UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].playerRank : 0;
                    // A locked season locks all of its checkpoints. In an unlocked season
                    // checkpoint 0 is open and the rest default to locked.
                    UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].isLock = UserAllInfo.allInfo.seasonDatas[i].isLock ? true : j == 0 ? false : CommonUtil.GetDataBool("Season" + i + "Level" + j + "Lock", true);
                    UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].isNew = CommonUtil.GetDataBool("Season" + i + "Level" + j + "New", true);
                    UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].tasks = new AllInfo.TaskDatas[2];
                    for (int k = 0; k < 2; k++)
                    {

                        UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].tasks[k] = new AllInfo.TaskDatas();
                        UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].tasks[k].index = k;
                        UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].tasks[k].isFinished = CommonUtil.GetDataBool("Season" + i + "Level" + j + "Task" + k, false);
                        // Each finished task adds one star, so a checkpoint can reach 5. For
                        // example, rank 2 with one finished task gives 2 + 1 = 3.
                        UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].starCount += UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].tasks[k].isFinished ? 1 : 0;

                    }
                    // Checkpoint stars sum into the season, and season stars sum into
                    // allStarCount, for a maximum of 6 × 6 × 5 = 180.
                    UserAllInfo.allInfo.seasonDatas[i].starCount += UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].starCount;
                }
                UserAllInfo.allInfo.allStarCount += UserAllInfo.allInfo.seasonDatas[i].starCount;
            }
            UserAllInfo.allInfo.seasonShowIndex = CommonUtil.GetDataInt("SeasonShowIndex", 0);
        }
        /// <summary>
        /// 读取本地储存的任务数据
        /// </summary>
        public static void LoadLocalMissionData()
        {
            UserAllInfo.allInfo.missionDatas = new AllInfo.MissionDatas[10];
            for (int i = 0; i < 10; i++)
            {
                UserAllInfo.allInfo.missionDatas[i] = new AllInfo.MissionDatas();
                UserAllInfo.allInfo.missionDatas[i].index = i;
                UserAllInfo.allInfo.missionDatas[i].missionLevel = CommonUtil.GetDataInt("Mission" + i + "Level", 0);
                UserAllInfo.allInfo.missionDatas[i].exeCount = CommonUtil.GetDataInt("Mission" + i + "Count", 0);
                // The stored int is cast straight to MissionState, and is 0 when the key is
                // absent.
                UserAllInfo.allInfo.missionDatas[i].state = (MissionState)CommonUtil.GetDataInt("Mission" + i + "State", 0);
            }
        }
        /// <summary>
        /// -获取设置属性值
        /// </summary>
        public static void LoadLocalSettingData()
        {
            // Writes into the existing SettingDatas object instead of creating one, so that object
            // must already exist on allInfo.
            UserAllInfo.allInfo.SettingDatas.isFirstIntoGame = CommonUtil.GetDataBool("isFirstIntoGame", true);
            UserAllInfo.allInfo.SettingDatas.isNeedMenuGuide = CommonUtil.GetDataBool("isNeedMenuGuide", true);
            UserAllInfo.allInfo.SettingDatas.isNeedUpdateGuide = CommonUtil.GetDataBool("isNeedUpdateGuide", true);
            UserAllInfo.allInfo.SettingDatas.hasGetGuideReward = CommonUtil.GetDataBool("hasGetGuideReward", false);
            UserAllInfo.allInfo.SettingDatas.hasBuyFirstSpree = CommonUtil.GetDataBool("hasBuyFirstSpree", false);
            UserAllInfo.allInfo.SettingDatas.isUpdateTipsee = CommonUtil.GetDataBool("isUpdateTipSee", true);
            UserAllInfo.allInfo.SettingDatas.isFirstTimesStart = CommonUtil.GetDataBool("isFirstTimeStart", true);
        }

        /// <summary>
        /// Uses the same keys as LoadLocalStoreData, so a save followed by a load round-trips these
        /// fields.
        /// </summary>
        public static void SetLocalStoreData()
        {
            CommonUtil.SetDataString("NickName", UserAllInfo.allInfo.nickname);
            CommonUtil.SetDataInt("LoginYear", UserAllInfo.allInfo.getrewardyear);
            CommonUtil.SetDataInt("LoginWeekOfYear", UserAllInfo.allInfo.getrewardweekofyear);
            CommonUtil.SetDataInt("LoginDayOfWeek", UserAllInfo.allInfo.getrewarddayofweek);
            CommonUtil.SetDataInt("LoginCount", UserAllInfo.allInfo.loginCount);
            CommonUtil.SetDataInt("GoldCount", UserAllInfo.allInfo.gold);
            CommonUtil.SetDataInt("DiamondCount", UserAllInfo.allInfo.diamond);
        }

        public static void SetLocalPropData()
        {
            for (int i = 0; i < 7; i++)
            {
                CommonUtil.SetDataInt("Prop" + i + "Count", UserAllInfo.allInfo.propDatas[i].propCount);
                CommonUtil.SetDataBool("Prop" + i + "Free", UserAllInfo.allInfo.propDatas[i].isFree);
            }
        }

        public static void SetLocalWeaponData()
        {
            for (int i = 0; i < 4; i++)
            {
                CommonUtil.SetDataInt("Weapon" + i + "Count", UserAllInfo.allInfo.weaponDatas[i].weaponCount);
                // Weapon 0 is always written as permanent, matching the loader.
                CommonUtil.SetDataBool("Weapon" + i + "Forever", i == 0 ? true : UserAllInfo.allInfo.weaponDatas[i].isForever);
            }
        }

        public static void SetLocalMotorData()
        {
            for (int i = 0; i < 11; i++)
            {
                // Motor 0 is written as unlocked and Hired is derived from hiredTimes, so the
                // stored flags agree with what the loader rebuilds.
                CommonUtil.SetDataBool("Motor" + i + "Lock", i == 0 ? false : UserAllInfo.allInfo.userMotorDatas[i].islock);
                CommonUtil.SetDataInt("Motor" + i + "HiredTimes", UserAllInfo.allInfo.userMotorDatas[i].hiredTimes);
                CommonUtil.SetDataBool("Motor" + i + "Hired", (UserAllInfo.allInfo.userMotorDatas[i].hiredTimes > 0));
                CommonUtil.SetDataBool("Motor" + i + "Handsel", UserAllInfo.allInfo.userMotorDatas[i].isHandsel);
                for (int j = 0; j < 4; j++)
                {
                    CommonUtil.SetDataInt("Motor" + i + "Unit" + j, UserAllInfo.allInfo.userMotorDatas[i].MotorUnits[j].unitGrade);
                }
            }
            CommonUtil.SetDataInt("MotorShowIndex", UserAllInfo.allInfo.motorShowIndex);
        }

        public static void SetLocalLevelData()
        {
            for (int i = 0; i < 6; i++)
            {
                CommonUtil.SetDataBool("Season" + i + "Lock", i == 0 ? false : UserAllInfo.allInfo.seasonDatas[i].isLock);
                for (int j = 0; j < 6; j++)
                {
                    CommonUtil.SetDataFloat("Season" + i + "Level" + j + "RecordTime", UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].recordTime);
                    CommonUtil.SetDataInt("Season" + i + "Level" + j + "Rank", UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].playerRank);
                    // Uses the loader's lock rule: a locked season writes all its checkpoints as
                    // locked, and checkpoint 0 of an open season as unlocked.
                    CommonUtil.SetDataBool("Season" + i + "Level" + j + "Lock", UserAllInfo.allInfo.seasonDatas[i].isLock ? true : j == 0 ? false : UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].isLock);
                    CommonUtil.SetDataBool("Season" + i + "Level" + j + "New", UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].isNew);
                    for (int k = 0; k < 2; k++)
                    {
                        CommonUtil.SetDataBool("Season" + i + "Level" + j + "Task" + k, UserAllInfo.allInfo.seasonDatas[i].checkpointDatas[j].tasks[k].isFinished);
                    }
                }
            }
            CommonUtil.SetDataInt("SeasonShowIndex", UserAllInfo.allInfo.seasonShowIndex);
        }

        public static void SetLocalMissionData()
        {
            for (int i = 0; i < 10; i++)
            {
                CommonUtil.SetDataInt("Mission" + i + "Level", UserAllInfo.allInfo.missionDatas[i].missionLevel);
                CommonUtil.SetDataInt("Mission" + i + "Count", UserAllInfo.allInfo.missionDatas[i].exeCount);
                // The enum is stored as its int value, which LoadLocalMissionData casts back.
                CommonUtil.SetDataInt("Mission" + i + "State", (int)UserAllInfo.allInfo.missionDatas[i].state);
            }
        }

        /// <summary>
        /// -存储设置属性值
        /// </summary>
        public static void SetLocalSettingData()
        {
            // isFirstIntoGame stored here is the value Login reads to decide whether to fetch the
            // server copy.
            CommonUtil.SetDataBool("isFirstIntoGame", UserAllInfo.allInfo.SettingDatas.isFirstIntoGame);
            CommonUtil.SetDataBool("isNeedMenuGuide", UserAllInfo.allInfo.SettingDatas.isNeedMenuGuide);
            CommonUtil.SetDataBool("isNeedUpdateGuide", UserAllInfo.allInfo.SettingDatas.isNeedUpdateGuide);
            CommonUtil.SetDataBool("hasGetGuideReward", UserAllInfo.allInfo.SettingDatas.hasGetGuideReward);
            CommonUtil.SetDataBool("hasBuyFirstSpree", UserAllInfo.allInfo.SettingDatas.hasBuyFirstSpree);
            CommonUtil.SetDataBool("isUpdateTipSee", UserAllInfo.allInfo.SettingDatas.isUpdateTipsee);
            CommonUtil.SetDataBool("isFirstTimeStart", UserAllInfo.allInfo.SettingDatas.isFirstTimesStart);
        }

        #endregion
    }
}
