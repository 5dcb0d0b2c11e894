/*
 * Copies one component's state onto another by reflection, and uses this in an edit-mode behaviour
 * that clones a target object's animator settings, transform and several components onto its own
 * object. GetCopyOf writes each writable property and each field declared on the runtime type
 * itself, so inherited members are left alone. The AddComponent overload adds a fresh component
 * and fills it through GetCopyOf. Copynow does its work once, when the copy flag is seen in
 * Update, and then removes itself.
 */
using UnityEngine;
using System.Reflection;

public static class CopyComponent
{
    /// <summary>
    /// Returns null when the two runtime types differ; otherwise returns comp itself, cast to T.
    /// Property setters that throw are skipped silently, but field writes are not guarded, and a
    /// null other throws at GetType.
    /// </summary>
    public static T GetCopyOf<T>(this Component comp, T other) where T : Component
    {
        System.Type type = comp.GetType();
        if (type != other.GetType()) return null; // type mis-match
        BindingFlags flags = BindingFlags.Public
                           | BindingFlags.NonPublic
                           | BindingFlags.Instance
                                 | BindingFlags.DeclaredOnly;
        PropertyInfo[] properties = type.GetProperties(flags);
        foreach (PropertyInfo property in properties)
        {
            if (property.CanWrite)
            {
                try
                {
                    property.SetValue(comp, property.GetValue(other, null), null);
                }
                catch { }
            }
        }
        FieldInfo[] fields = type.GetFields(flags);
        foreach (FieldInfo field in fields)
        {
            field.SetValue(comp, field.GetValue(other));
        }
        return comp as T;
    }
    public static T AddComponent<T>(this GameObject go, T toAdd) where T : Component
    {
        // The new component is of type T exactly, so if toAdd's runtime type is a subclass of T
        // the copy returns null, while the empty component stays added.
        return go.AddComponent<T>().GetCopyOf(toAdd);
    }
}

[ExecuteInEditMode]
public class Copynow : MonoBehaviour {
	public GameObject target;
	public bool copy;

	// Use this for initialization
	void Start () 
	{
	}
	
	public void CopyValues () 
	{
		GetComponent<Animator>().runtimeAnimatorController = target.GetComponent<Animator>().runtimeAnimatorController;
        GetComponent<Animator>().applyRootMotion = target.GetComponent<Animator>().applyRootMotion;
		transform.position = target.transform.position;
		transform.rotation = target.transform.rotation;
		transform.localScale = target.transform.localScale;

		// Each copy reads from the target's matching component, so the target must have every one
		// of these components or GetCopyOf throws on the null argument.
		gameObject.AddComponent<Rigidbody>(target.GetComponent<Rigidbody>());
		gameObject.AddComponent<CapsuleCollider>(target.GetComponent<CapsuleCollider>());

		GetComponent<CapsuleCollider>().enabled = target.GetComponent<CapsuleCollider>().enabled;

		gameObject.AddComponent<Obstacle>(target.GetComponent<Obstacle>());

		GetComponent<Obstacle>().enabled = target.GetComponent<Obstacle>().enabled;

		gameObject.AddComponent<HumanController>(target.GetComponent<HumanController>());

		GetComponent<HumanController>().enabled = target.GetComponent<HumanController>().enabled;

		gameObject.AddComponent<AnimatorRecorder>(target.GetComponent<AnimatorRecorder>());

		GetComponent<AnimatorRecorder>().enabled = target.GetComponent<AnimatorRecorder>().enabled;

		gameObject.AddComponent<Recorder>(target.GetComponent<Recorder>());

		GetComponent<Recorder>().enabled = target.GetComponent<Recorder>().enabled;

		// Removes only this Copynow component and not its game object, so the copied components
		// remain.
		DestroyImmediate(this);
	}

	void Update()
	{
		// Setting copy triggers a single copy on the next Update, which also runs in edit mode
		// because of ExecuteInEditMode.
		if (copy)
		{
			CopyValues();
			copy = false;
		}
	}
}
