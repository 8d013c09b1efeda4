/// <summary>
/// Names the three axes x, y and z, with values 0, 1 and 2.
/// </summary>
public enum AxisnType
{
    x,
    y,
    z
}
