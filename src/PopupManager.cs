/*
 * Keeps at most one popup open, built from a Resources prefab, so opening a new one closes the
 * previous one. PopUpType picks which of the Ok and Cancel buttons show. Either click plays a
 * sound, closes the popup and sets close, and only Ok then calls the callback given to
 * ShowOkPopUp.
 */
using UnityEngine;

/// <summary>
/// Opens the popup panel. A click on its buttons closes it and sets close; Ok also calls back.
/// </summary>
public class PopupManager : MonoSingleton<PopupManager>
{
	private const string POPUP_PANEL = "Prefabs/GUI_v2/PopupPanel";
	private const string BTN_OK = "CenterAnchor/BtnOk";
	private const string BTN_CANCEL = "CenterAnchor/BtnCancel";

	public bool close;

	private BasicView _popup;
	private UIEventListener.VoidDelegate _onOk;

	public void ShowOkPopUp (PopUpType type, UIEventListener.VoidDelegate onOk) {
		if (_popup != null) {
			_popup.Close(false);
		}
		_popup = BasicView.Create<BasicView>(POPUP_PANEL);
		_onOk = onOk;
		close = false;

		GameObject btnOk = _popup.GetChild(BTN_OK);
		GameObject btnCancel = _popup.GetChild(BTN_CANCEL);
		btnOk.SetActive(type != PopUpType.Cancel);
		btnCancel.SetActive(type != PopUpType.Ok);
		UIEventListener.Get(btnOk).onClick += OnClickOk;
		UIEventListener.Get(btnCancel).onClick += OnClickCancel;
	}

	void OnClickOk (GameObject go) {
		// Closes first and clears _popup, so a callback that opens another popup gets a fresh one
		// that this click does not close.
		ClosePopup();
		if (_onOk != null) {
			_onOk(go);
		}
	}

	void OnClickCancel (GameObject go) {
		ClosePopup();
	}

	private void ClosePopup () {
		static_audiomanager.getInstance.play_sfx("Audio/SFX/click", transform.position);
		_popup.Close(false);
		_popup = null;
		close = true;
	}
}
