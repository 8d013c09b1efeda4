/// <summary>
/// Names the kinds of task a level can set, numbered from GetCoin as 0.
/// </summary>
public enum TaskType
{
    GetCoin,
    Knocked,
    LimitTime,
    NoDamage,
    Roller,
    Spiral,
    UseMotor,
    UseWeapon
}
