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

// A prop on sale: its kind and price; count and free flag are the player's, from GameData.propDatas.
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
