/*
 * Each wrapper maps one PlayerPrefs key to a typed Value with nothing cached; the default applies
 * only while the key is absent, and setters leave writing to disk to a later PlayerPrefs.Save.
 */
using UnityEngine;

/// <summary>
/// Values kept in PlayerPrefs under the key given; every access reads or writes the prefs.
/// </summary>
public class SerializedPrefsInt
{
	private readonly string _key;
	private readonly int _defaultValue;

	public SerializedPrefsInt(string key, int defaultValue)
	{
		_key = key;
		_defaultValue = defaultValue;
	}

	public int Value
	{
		get { return PlayerPrefs.GetInt(_key, _defaultValue); }
		set { PlayerPrefs.SetInt(_key, value); }
	}
}

public class SerializedPrefsBool
{
	private readonly string _key;
	private readonly bool _defaultValue;

	public SerializedPrefsBool(string key, bool defaultValue)
	{
		_key = key;
		_defaultValue = defaultValue;
	}

	public bool Value
	{
		// The bool is stored as an int, 1 for true and 0 for false; any nonzero stored value reads
		// as true.
		get { return PlayerPrefs.GetInt(_key, _defaultValue ? 1 : 0) != 0; }
		set { PlayerPrefs.SetInt(_key, value ? 1 : 0); }
	}
}

public class SerializedPrefsString
{
	private readonly string _key;
	private readonly string _defaultValue;

	public SerializedPrefsString(string key, string defaultValue)
	{
		_key = key;
		_defaultValue = defaultValue;
	}

	public string Value
	{
		get { return PlayerPrefs.GetString(_key, _defaultValue); }
		set { PlayerPrefs.SetString(_key, value); }
	}
}
