// 服务器武器编号的顺序（CompetitionController.GetAiInfo）
public enum WeaponType
{
    /// <summary>
    /// Boots is 0 and Cactus 3; reordering changes the numbers the server uses.
    /// </summary>
    Boots,
    Bat,
    Chain,
    Cactus
}
