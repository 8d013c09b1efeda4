/// <summary>
/// PropInfo and PropSaveData are plain holders. PropData's propCount and isFree read the save entry
/// bound by LoadData, so LoadData must run before either is read.
/// </summary>
[System.Serializable]
public class PropInfo
{
    public PropType type;
    public float value;
}

public class PropSaveData
{
    public int propCount;
    public bool isFree;
}

// 出售的道具：种类与价格；数量与免费标记属于玩家，取自 GameData.propDatas
[System.Serializable]
public class PropData
{
    public int propIndex;
    public PropInfo propInfo;
    public CostInfo buyCost;

    private PropSaveData saveData;

    public void LoadData()
    {
        saveData = GameData.propDatas[propIndex];
    }

    public int propCount
    {
        get { return saveData.propCount; }
    }

    public bool isFree
    {
        get { return saveData.isFree; }
    }
}
