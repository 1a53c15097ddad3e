/// <summary>
/// Shopper access; Ads and InApp shoppers show a matching sign.
/// </summary>
public enum CharacterStatus
{
    Free,
    Ads,
    InApp
}
