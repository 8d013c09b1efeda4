// Order of the server's weapon ids (CompetitionController.GetAiInfo).
public enum WeaponType
{
    Boots,
    Bat,
    Chain,
    Cactus
}
