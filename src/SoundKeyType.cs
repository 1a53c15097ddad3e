/// <summary>
/// What SoundManager.StopSound matches its key against.
/// </summary>
public enum SoundKeyType
{
	tag,
	name
}
