[System.Serializable]
public class MotorUnit
{
    public MotorUnitType type;
    public int unitGrade;
    public MotorUnitGradeInfo[] unitGradeInfos;
}

// One grade of a unit: its value at that grade and the cost of reaching it.
[System.Serializable]
public class MotorUnitGradeInfo
{
    public float unitValue;
    public CostInfo buyCost;
}
