using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the walkers and cars: follows the scene's path nodes of its type, named after it
/// (HumanNode..., CarNode...). Subclasses hook in through OnStart, OnUpdate and OnFixedUpdate.
/// </summary>
public class AIPathFinder : MonoBehaviour
{
	public AIType type;
	public float speed;
	public float tempSpeed;
	public float rayLength;
	public Transform currentTarget;

	protected Transform cachedTransform;
	protected Animator cachedAnimator;
	/// <summary>
	/// The nodes not visited yet. Filled in Awake, since CarController reads it before
	/// base.OnStart.
	/// </summary>
	protected List<Transform> tempPaths = new List<Transform>();

	void Awake () {
		cachedTransform = transform;
		cachedAnimator = GetComponent<Animator>();
		AddToList();
	}

	void Start () {
		OnStart();
	}

	void Update () {
		OnUpdate();
	}

	void FixedUpdate () {
		OnFixedUpdate();
	}

	protected virtual void OnStart () {
		tempSpeed = speed;
		rayLength = 1.5f;
		currentTarget = SearchNearest(cachedTransform, type);
	}

	protected virtual void OnUpdate () {
	}

	protected virtual void OnFixedUpdate () {
	}

	/// <summary>
	/// Adds the scene's path nodes of this type.
	/// </summary>
	protected void AddToList () {
		foreach (Transform node in FindObjectsOfType(typeof(Transform)) as Transform[]) {
			if (node.name.StartsWith(type + "Node")) {
				tempPaths.Add(node);
			}
		}
	}

	/// <summary>
	/// Takes the node of this type nearest to from out of tempPaths; null when none is left.
	/// </summary>
	protected Transform SearchNearest (Transform from, AIType type) {
		Transform nearest = null;
		float best = Mathf.Infinity;
		foreach (Transform node in tempPaths) {
			float distance = (node.position - from.position).magnitude;
			if (node.name.StartsWith(type + "Node") && distance < best) {
				best = distance;
				nearest = node;
			}
		}
		tempPaths.Remove(nearest);
		return nearest;
	}
}
