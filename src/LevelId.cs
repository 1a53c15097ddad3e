/// <summary>
/// Scenes of the game; the scene name is the value's name.
/// </summary>
public enum LevelId
{
	Logo,
	MainMenu,
	ChooseCharacter,
	Shop,
	CustomTree
}
