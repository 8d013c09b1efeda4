// 服务器保存的玩家存档（JSON 字段名即服务器的键）
public class UserAllInfo
{
	/// <summary>
	/// A single static instance is created with default values when the class is first used.
	/// MotorShowController and GuideExeMessage write into its fields alongside the matching
	/// GameData values.
	/// </summary>
	public static AllInfo.UserAllDatas allInfo = new AllInfo.UserAllDatas();
}

namespace AllInfo
{
	public class UserAllDatas
	{
		public string username;
		public string pwd;
		public string phone;
		public string nickname;
		public int gold;
		public int diamond;
		public int loginCount;
		/// <summary>
		/// The last login is kept as year, week of year and day of week rather than as one date
		/// value. The three reward fields below store the last claim the same way.
		/// </summary>
		public int loginYear;
		public int loginWeekOfYear;
		public int loginDayOfWeek;
		public int getrewardyear;
		public int getrewardweekofyear;
		public int getrewarddayofweek;
		public int allStarCount;
		public int seasonShowIndex;
		public int motorShowIndex;
		public int weaponShowIndex;
		/// <summary>
		/// These arrays stay null until they are filled, whereas SettingDatas starts as an empty
		/// object, so its flags read false on a fresh instance.
		/// </summary>
		public PropDatas[] propDatas;
		public WeaponDatas[] weaponDatas;
		public MotorDatas[] userMotorDatas;
		public SeasonDatas[] seasonDatas;
		public MissionDatas[] missionDatas;
		public SettingDatas SettingDatas = new SettingDatas();
	}

	public class SettingDatas
	{
		public bool isFirstIntoGame;
		public bool isNeedMenuGuide;
		public bool isNeedUpdateGuide;
		public bool hasGetGuideReward;
		public bool hasBuyFirstSpree;
		public bool isUpdateTipsee;
		public bool isFirstTimesStart;
	}

	public class PropDatas
	{
		public int index;
		public int propCount;
		public bool isFree;
	}

	public class WeaponDatas
	{
		public int index;
		public int weaponCount;
		public bool isForever;
	}

	public class MotorDatas
	{
		public int index;
		/// <summary>
		/// Names and casing here, such as islock beside isLock in SeasonDatas, are the JSON keys,
		/// so renaming a field changes what is read and written.
		/// </summary>
		public bool islock;
		public bool isHired;
		public int hiredTimes;
		public bool isHandsel;
		public MotorUnitsDatas[] MotorUnits;
	}

	public class MotorUnitsDatas
	{
		public int index;
		public int unitGrade;
	}

	public class SeasonDatas
	{
		public int index;
		public bool isLock;
		public int starCount;
		public CheckpointDatas[] checkpointDatas;
	}

	public class CheckpointDatas
	{
		public int index;
		public bool isLock;
		public bool isNew;
		public int playerRank;
		public float recordTime;
		public int starCount;
		public TaskDatas[] tasks;
	}

	public class TaskDatas
	{
		public int index;
		public bool isFinished;
	}

	public class MissionDatas
	{
		public int index;
		public int missionLevel;
		public int exeCount;
		public MissionState state;
	}
}
