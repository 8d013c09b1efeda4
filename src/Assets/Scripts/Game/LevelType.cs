// Order of the server's actModel ids (CompetitionController.GetLevelType).
public enum LevelType
{
    Classic,
    Knockout,
    Fence,
    Guide,
    Competition,
    None
}
