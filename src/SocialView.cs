/*
 * Builds the social screen from its Resources prefab. On first use it finds the NavigationView
 * under TopAnchor/Navigation and caches it; a lookup that finds nothing returns null and is tried
 * again next time.
 */
using UnityEngine;

/// <summary>
/// The social screen, with its navigation bar.
/// </summary>
public class SocialView : BasicView
{
	private const string SOCIAL_PANEL = "Prefabs/GUI_v2/SocialPanel";
	private const string NAVIGATION = "TopAnchor/Navigation";

	private NavigationView _navigationView;

	public static SocialView Create () {
		return BasicView.Create<SocialView>(SOCIAL_PANEL);
	}

	public NavigationView navigationView {
		get {
			if (_navigationView == null) {
				_navigationView = GetComponentFromChild<NavigationView>(NAVIGATION);
			}
			return _navigationView;
		}
	}
}
