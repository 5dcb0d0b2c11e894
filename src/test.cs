using UnityEngine;

public class test : MonoBehaviour
{
	public Material mat;
	public Vector2 accumulated;

	public UIPanel panel;
	// Use this for initialization
	void Start ()
	{
		mat.SetTextureOffset("_MainTex2", Vector2.zero);
	}
	
	// Update is called once per frame
	void Update()
	{
		// Refreshes the panel every frame, not only on change.
		panel.Refresh();
	}
}
