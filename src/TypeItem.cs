/// <summary>
/// The item power the player has picked to use on a tower.
/// </summary>
public enum TypeItem
{
    NONE,
    HEALING,
    SHIELD
}
