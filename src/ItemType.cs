/// <summary>
/// Power-up kinds; PlayerControl toggles child objects only for Magnet and Shield.
/// </summary>
public enum ItemType
{
    Magnet,
    Shield,
    TimeTweak,
    IceWall,
    SecondChance
}
