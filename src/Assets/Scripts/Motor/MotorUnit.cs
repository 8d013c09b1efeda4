/// <summary>
/// Serializable motor part holding its type, current grade and a table of per-grade entries.
/// </summary>
[System.Serializable]
public class MotorUnit
{
	public MotorUnitType type;
	public int unitGrade;
	public MotorUnitGradeInfo[] unitGradeInfos;
}

// 部件的一个等级：该等级的数值与升到该等级的花费
[System.Serializable]
public class MotorUnitGradeInfo
{
	public float unitValue;
	public CostInfo buyCost;
}
