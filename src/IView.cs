using UnityEngine;

/// <summary>
/// classes whose classes uses standard view interface
/// </summary>
public interface IView
{
	void AddChild (GameObject child);
	void RemoveChild (string name);
	GameObject GetChild (string name);
	T GetComponentFromChild<T> (string name) where T : Component;
	/// <summary>
	/// animated chooses whether a transition plays.
	/// </summary>
	void Show (bool animated); 
	void Hide (bool animated);
	void Close (bool animated);
}
