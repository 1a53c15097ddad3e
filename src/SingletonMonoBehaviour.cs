using UnityEngine;

/// <summary>
/// One instance per type: the one in the scene, else a new object kept across scene loads.
/// </summary>
public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
	private static T _instance;

	public static T Instance
	{
		get {
			if (_instance == null)
				_instance = FindObjectOfType<T>();
			if (_instance == null) {
				var singletonObject = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(singletonObject);
				_instance = singletonObject.AddComponent<T>();
			}
			return _instance;
		}
	}

	private void Awake()
	{
		if (_instance == null)
			_instance = (T)this;
		OnAwake();
	}

	protected virtual void OnAwake()
	{
	}
}
