/// <summary>
/// Serializable settings for one AI rival: its level, motor and weapon.
/// </summary>
[System.Serializable]
public class LevelAIInfo
{
    public int aiLevel;
    public MotorType motorType;
    public WeaponType weaponType;
}
