/// <summary>
/// Popups by id; each is the prefab Popups/&lt;PopupId&gt;.
/// </summary>
public enum PopupId
{
	BuyFullVersion,
	BuyCharacters,
	BuyShelves,
	WatchAdsForCharacter,
	ChooseLanguage,
	UnlockNewProduct,
	UnlockNewShelf,
	Win,
	Push,
	Vote
}
