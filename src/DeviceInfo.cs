using UnityEngine;

public static class DeviceInfo
{
	/// <summary>
	/// Long side over short side: up to 1.4 counts as 4:3, up to 1.55 as 3:2, wider as other.
	/// </summary>
	public static DeviceAspectRatio DeviceAspectRatio
	{
		get {
			var ratio = (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height);
			if (ratio <= 1.4f)
				return DeviceAspectRatio.ratio_4x3;
			if (ratio <= 1.55f)
				return DeviceAspectRatio.ratio_3x2;
			return DeviceAspectRatio.ratio_other;
		}
	}
}
