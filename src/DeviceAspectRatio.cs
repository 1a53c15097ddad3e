/// <summary>
/// Screen shape classes picked by long-over-short side ratio.
/// </summary>
public enum DeviceAspectRatio
{
	ratio_4x3,
	ratio_3x2,
	ratio_other
}
