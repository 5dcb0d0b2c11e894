using UnityEngine;

/// <summary>
/// Base of the game's views: a prefab from Resources with the view on its root. Paths passed to
/// the child methods are relative to that root.
/// </summary>
public class BasicView : MonoBehaviour, IView
{
	private const float FADE_TIME = 0.3f;

	public static T Create<T> (string prefab) where T : BasicView {
		GameObject go = Instantiate(Resources.Load(prefab)) as GameObject;
		return go.AddComponent<T>();
	}

	public void AddChild (GameObject child) {
		child.transform.parent = transform;
	}

	public void RemoveChild (string name) {
		GameObject child = GetChild(name);
		if (child != null) {
			Destroy(child);
		}
	}

	/// <summary>
	/// Returns null when no child stands at the path.
	/// </summary>
	public GameObject GetChild (string name) {
		Transform child = transform.Find(name);
		return child != null ? child.gameObject : null;
	}

	public T GetComponentFromChild<T> (string name) where T : Component {
		GameObject child = GetChild(name);
		return child != null ? child.GetComponent<T>() : null;
	}

	public void Show (bool animated) {
		gameObject.SetActive(true);
		if (animated) {
			TweenAlpha.Begin(gameObject, 0f, 0f);
			TweenAlpha.Begin(gameObject, FADE_TIME, 1f);
		}
	}

	public void Hide (bool animated) {
		if (animated) {
			TweenAlpha.Begin(gameObject, FADE_TIME, 0f);
		} else {
			gameObject.SetActive(false);
		}
	}

	public void Close (bool animated) {
		if (animated) {
			TweenAlpha.Begin(gameObject, FADE_TIME, 0f);
			Destroy(gameObject, FADE_TIME);
		} else {
			Destroy(gameObject);
		}
	}
}
