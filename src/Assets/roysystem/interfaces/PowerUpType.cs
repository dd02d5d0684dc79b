/// <summary>
/// The four power-ups; Platforms.PowerUpPlatforms uses each value's int as an array index.
/// </summary>
public enum PowerUpType
{
    ARMOR, DOUBLEJUMP, GOLDENFRUIT, MAGNET
}
