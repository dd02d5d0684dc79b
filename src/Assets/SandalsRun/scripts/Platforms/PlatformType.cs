/// <summary>
/// Kinds of platform; the spawner picks among the first three at random by their int values.
/// </summary>
public enum PlatformType
{
    NORMAL, HAZARD, FRUIT, LANE, CAVE
}
