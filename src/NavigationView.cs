using UnityEngine;

/// <summary>
/// A navigation bar whose Back button is forwarded to onClickBack.
/// </summary>
public class NavigationView : BasicView
{
	private const string BTN_BACK = "BtnBack";

	public UIEventListener.VoidDelegate onClickBack;

	void Awake () {
		UIEventListener.Get(GetChild(BTN_BACK)).onClick += OnClickBack;
	}

	void OnClickBack (GameObject go) {
		if (onClickBack != null) {
			onClickBack(go);
		}
	}
}
