/// <summary>
/// Shoppers by id; a value's name also names its sprite.
/// </summary>
public enum CharacterID
{
    Shurup,
    Pirozhok,
    Bublik,
    Pryanik,
    Vafelka,
    Ponchik,
    Sushka,
    Zefirka,
    Kompot,
    Korzik,
    Karamelka
}
