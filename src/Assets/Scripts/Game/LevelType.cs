/// <summary>
/// Names the level modes; None, value 0, comes first and is the default.
/// </summary>
public enum LevelType
{
    None,
    Classic,
    Knockout,
    Fence,
    Guide,
    Competition
}
