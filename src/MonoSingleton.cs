using UnityEngine;

/// <summary>
/// Base for the game's managers. instance is the one in the scene, or a new GameObject named after
/// T carrying it; either way it is kept across scene loads.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(T)) as T;
				if (_instance == null) {
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
}
