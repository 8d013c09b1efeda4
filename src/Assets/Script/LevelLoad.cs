/*
 * Drives the loading screen shown before a race. Each frame, Update shows or hides the info panels
 * according to the menu state. On the first frame in START_LOAD it stops the menu music, plays the
 * start sound and starts loadScene, which resets level, motor, weapon and prop state in GameData
 * and begins loading the level scene asynchronously. Scene activation is held back while the start
 * sound plays and is released by FinishStartSound, which is scheduled for the sound's length.
 * Guide-scene runs skip analytics and weapon setup and disable missiles.
 */
using UnityEngine;
using System.Collections;

public class LevelLoad : MonoBehaviour
{
		public MenuRootController menuController;
		public PropSelectedInfo selectedProp;

		public GameObject motorCamera;
		public GameObject guideBoard;
		public GameObject icon;
		public GameObject label;
		public GameObject taskInfo;
		public GameObject tipInfo;
		public GameObject recordInfo;
		public GameObject guideInfo;
		public GameObject levelInfo;
		public UISprite mapSprite;
	
		private bool isStartLoading = false;
		private AsyncOperation asyncOP = null;
		private bool isPlaySound = false;

		void Start()
		{
		}
		
		void OnEnable ()
		{
				// Clears the one-shot load guard so each enable can start a new load, then runs
				// Update at once so the panels match the menu state before the first frame.
				isStartLoading = false;
				isPlaySound = false;
				asyncOP = null;
				Update ();
		}

		void Update ()
		{
				if (menuController.currentType () == MenuType.START_LOAD) {
						if (!icon.activeInHierarchy) {
								icon.SetActive (true);
						}
						if (!label.activeInHierarchy) {
								label.SetActive (true);
						}
						if (taskInfo.activeInHierarchy) {
								taskInfo.SetActive (false);
						}
						if (!tipInfo.activeInHierarchy) {
								tipInfo.SetActive (true);
						}
						if (GameData.isInGuideScene) {
								if (levelInfo.activeInHierarchy) {
										levelInfo.SetActive (false);
								}
								if (recordInfo.activeInHierarchy) {
										recordInfo.SetActive (false);
								}
								if (!guideInfo.activeInHierarchy) {
										guideInfo.SetActive (true);
								}
								GameData.useMissileEnable = false;
						} else {
								if (!levelInfo.activeInHierarchy) {
										levelInfo.SetActive (true);
								}
								if (!recordInfo.activeInHierarchy) {
										recordInfo.SetActive (true);
								}
								if (guideInfo.activeInHierarchy) {
										guideInfo.SetActive (false);
								}
								GameData.useMissileEnable = true;
						}
						// Runs once per enable. isPlaySound is set before the coroutine starts
						// because loadScene runs synchronously up to LoadLevelAsync, so asyncOP
						// already exists when this same Update reaches the block below and blocks
						// activation.
						if (!isStartLoading) {
								isStartLoading = true;
								SoundManager.instance.StopMenuBackGroundMusic ();
								isPlaySound = true;
								// The value returned by PlayStartRace is used as the delay in
								// seconds before FinishStartSound runs.
								Invoke ("FinishStartSound", SoundManager.instance.PlayStartRace ());
								StartCoroutine (loadScene ());
						}
				} else {
						if (icon.activeInHierarchy) {
								icon.SetActive (false);
						}
						if (label.activeInHierarchy) {
								label.SetActive (false);
						}
						if (!taskInfo.activeInHierarchy) {
								taskInfo.SetActive (true);
						}
						if (tipInfo.activeInHierarchy) {
								tipInfo.SetActive (false);
						}
						if (guideInfo.activeInHierarchy) {
								guideInfo.SetActive (false);
						}
						if (!levelInfo.activeInHierarchy) {
								levelInfo.SetActive (true);
						}
						if (!recordInfo.activeInHierarchy) {
								recordInfo.SetActive (true);
						}
				}
				if (asyncOP != null) {
						// While activation is blocked, Unity holds progress at 0.9, so this branch
						// is reached only after FinishStartSound has allowed activation.
						if (asyncOP.progress >= 1f) {
								motorCamera.SetActive (false);
								SoundManager.instance.CloseListener ();
								if (GameData.isInGuideScene) {
										guideBoard.SetActive (true);
								}
						}
						// Re-applied every frame so activation stays off until FinishStartSound
						// clears isPlaySound.
						if (isPlaySound && asyncOP.allowSceneActivation) {
								asyncOP.allowSceneActivation = false;
						}
				}
		}

		public void FinishStartSound ()
		{
				if (asyncOP != null) {
						asyncOP.allowSceneActivation = true;	
				}
				isPlaySound = false;
		}

		IEnumerator loadScene ()
		{
				if (!GameData.isInGuideScene) {
						GameAnalytics.LevelAnalytics (
				GameData.selectedLevel.seasonIndex,
				GameData.selectedLevel.levelIndex,
				false,
				false);
				}
				GameData.isStartToPlay = true;
				if (GameData.isButtonMode) {
						GameData.isTurnLeft = false;
						GameData.isTurnRight = false;
				}
				// The prop must be assigned and initialised before InitMotorInfo, which reads
				// isPerformance, and before InitWeaponInfo, which adds to nitrogenValue.
				GameData.selectedProp = selectedProp;
				GameData.selectedProp.InitSeletedProps ();
						
				InitLevelInfo ();
				InitMotorInfo ();
				if (!GameData.isInGuideScene) {
						InitWeaponInfo ();
						// Cleared only after InitWeaponInfo has read it to decide whether to spend
						// a weapon.
						GameData.randomProp = null;
				}

				asyncOP = Application.LoadLevelAsync (GameData.selectedLevel.levelScene);
				yield return asyncOP;
		}

		void InitLevelInfo ()
		{
				// Per-race counters return to their start values. Rank and final rank start at the
				// player count, which is last place, the lap starts at 1 and isFail starts true.
				GameData.selectedLevel.CountDownTime = 4;
				GameData.selectedLevel.DamageCount = 0;
				GameData.selectedLevel.SpiralCount = 0;
				GameData.selectedLevel.RollerCount = 0;
				GameData.selectedLevel.KnockedCount = 0;
				GameData.selectedLevel.GetCoinCount = 0;
				GameData.selectedLevel.CurrentSpeed = 0;
				GameData.selectedLevel.CurrentLap = 1;
				GameData.selectedLevel.CurrentPlayerCount = GameData.selectedLevel.GetPlayerCount ();
				GameData.selectedLevel.CurrentRank = GameData.selectedLevel.GetPlayerCount ();
				GameData.selectedLevel.CurrentTime = 0f;
				GameData.selectedLevel.CurrentNitrogenCount = 0f;
				GameData.selectedLevel.CurrentCountDownTime = GameData.baseKnockoutTime;
				GameData.selectedLevel.OverRank = GameData.selectedLevel.GetPlayerCount ();
				GameData.selectedLevel.OverTime = 0f;
				GameData.selectedLevel.isResetGame = false;
				GameData.selectedLevel.isWrongWay = false;
				GameData.selectedLevel.isPrewarm = true;
				GameData.selectedLevel.isFail = true;
		}

		void InitMotorInfo ()
		{
				// Units are read by slot: 0 sets engine, 1 sets brake and miss rate, 2 sets
				// nitrogen. Each of these takes the unitValue at the unit's current grade.
				GameData.selectedMotor.CurrentEngineValue = GameData.selectedMotor.motorUnits [0].unitGradeInfos [GameData.selectedMotor.motorUnits [0].unitGrade].unitValue;
				GameData.selectedMotor.CurrentBrakeValue = (1 + GameData.selectedMotor.motorUnits [1].unitGradeInfos [GameData.selectedMotor.motorUnits [1].unitGrade].unitValue / GameData.motorUnitMaxValue) * GameData.motorBrakeBaseValue;
				// Nitrogen is a percentage bonus over the engine value: a unitValue of 20 gives
				// 1.2 times CurrentEngineValue.
				GameData.selectedMotor.CurrentNitrogenValue = (1 + GameData.selectedMotor.motorUnits [2].unitGradeInfos [GameData.selectedMotor.motorUnits [2].unitGrade].unitValue / 100f) * GameData.selectedMotor.CurrentEngineValue;
				// Miss rate falls linearly with the brake unit's grade: grade 2 gives 1 - 2 *
				// baseMissRate.
				GameData.selectedMotor.CurrentMissRate = 1 - GameData.baseMissRate * GameData.selectedMotor.motorUnits [1].unitGrade;
				// A performance prop scales all three by the same percentage, so 10 gives 1.1
				// times each. Nitrogen was derived from the unboosted engine value and is boosted
				// once here.
				if (GameData.selectedProp.isPerformance) {
						GameData.selectedMotor.CurrentEngineValue = GameData.selectedMotor.CurrentEngineValue * (1 + GameData.selectedProp.performanceValue / 100f);
						GameData.selectedMotor.CurrentBrakeValue = GameData.selectedMotor.CurrentBrakeValue * (1 + GameData.selectedProp.performanceValue / 100f);
						GameData.selectedMotor.CurrentNitrogenValue = GameData.selectedMotor.CurrentNitrogenValue * (1 + GameData.selectedProp.performanceValue / 100f);
				}
				if (GameData.selectedMotor.isHired && GameData.motorDatas [GameData.selectedMotor.motorIndex].hiredTimes <= 0) {

				}
				GameData.selectedMotor.CurrentTireValue = GameData.selectedMotor.motorUnits [3].unitGradeInfos [0].unitValue;
				GameAnalytics.UsePropAnaytics ("Motor_" + GameData.selectedMotor.motorType.ToString (),
				GameData.selectedMotor.unLockCost.type,
				GameData.selectedMotor.unLockCost.value);
		}

		void InitWeaponInfo ()
		{
				// Weapons that are not permanent lose one use per race, except when the random
				// prop is itself a weapon.
				if (!GameData.selectedWeapon.isForever) {
						if (!(GameData.randomProp != null && GameData.randomProp.type == PropType.Weapon)) {
								GameData.weaponDatas [GameData.selectedWeapon.weaponIndex].weaponCount--;
						}
				}
				switch (GameData.selectedWeapon.type) {
				case WeaponType.Bat:
						GameData.selectedProp.isNitrogen = true;
						GameData.selectedProp.nitrogenValue += 30;
						break;
				case WeaponType.Chain:
						GameData.selectedProp.isCoin = true;
						GameData.selectedProp.coinValue += 20;
						break;
				case WeaponType.Cactus:
						GameData.selectedProp.isAutoNitrogen = true;
						break;
				default:
						break;
				}
				// Every weapon adds 20 nitrogen on top of its own bonus, so a Bat totals 50 and
				// the others 20.
				GameData.selectedProp.nitrogenValue += 20;
				GameAnalytics.UsePropAnaytics ("Weapon_" + GameData.selectedWeapon.type.ToString (),
				GameData.selectedWeapon.buyCost.type,
				GameData.selectedWeapon.buyCost.value);
				// The first-start flag is cleared in memory and also persisted.
				if (GameData.isFirstTimeStart) {
						GameData.isFirstTimeStart = false;
						CommonUtil.SetDataBool ("isFirstTimeStart", false);
				}
		}
}
