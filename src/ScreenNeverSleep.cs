/*
 * On container start-up, keeps the device screen from dimming or sleeping.
 */
using UnityEngine;
using Zenject;

public class ScreenNeverSleep : IInitializable
{
	public void Initialize()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Debug.Log("screen never sleeps");
	}
}
