using UnityEngine;

/// <summary>
/// classes whose classes uses standard state interface
/// </summary>
public interface IState
{
	bool isTransparent { get; set; }

	void OnStart ();

	void OnUpdate ();

	void OnPause ();

	void OnResume ();

	/// <summary>
	/// This overload hands data to the state being resumed.
	/// </summary>
	void OnResume (object data);

	void OnEnd ();
}
