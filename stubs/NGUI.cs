// Stand-in for the NGUI user-interface plug-in: widgets and panels keep the text, sprite names and
// alpha that the scripts set, UICamera.Notify delivers a click as NGUI does (SendMessage to the
// object, not to a disabled button), UIEventListener forwards it, TweenAlpha fades in real time.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UI2DSprite : UIWidget { }

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public Vector2 clipOffset;

	/// <summary>Rebuilds the panel's draw calls: nothing is drawn here.</summary>
	public void Refresh() { }
}

public class UIButton : MonoBehaviour
{
	string _normalSprite;
	public string hoverSprite, pressedSprite, disabledSprite;
	public bool isEnabled = true;

	/// <summary>The sprite shown while idle; setting it shows it on this object's sprite.</summary>
	public string normalSprite {
		get { return _normalSprite; }
		set {
			_normalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}
}

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return;
		go.SendMessage(funcName, obj);
	}
}

public class TweenAlpha : MonoBehaviour
{
	float from, to, duration, startTime;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>();
		if (tween == null) tween = go.AddComponent<TweenAlpha>();
		tween.from = tween.value;
		tween.to = alpha;
		tween.duration = duration;
		tween.startTime = Time.realtimeSinceStartup;
		tween.enabled = duration > 0f;
		if (duration <= 0f) tween.value = alpha;
		return tween;
	}

	/// <summary>The alpha of the widget here, else of the panel here.</summary>
	public float value {
		get {
			UIWidget widget = GetComponent<UIWidget>();
			UIPanel panel = GetComponent<UIPanel>();
			return widget != null ? widget.alpha : panel != null ? panel.alpha : 1f;
		}
		set {
			UIWidget widget = GetComponent<UIWidget>();
			UIPanel panel = GetComponent<UIPanel>();
			if (widget != null) widget.alpha = value;
			else if (panel != null) panel.alpha = value;
		}
	}

	void Update()
	{
		float t = Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / duration);
		value = Mathf.Lerp(from, to, t);
		if (t >= 1f) enabled = false;
	}
}
