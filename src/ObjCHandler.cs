/*
 * Holds no state and no behavior, and its constructor does nothing.
 */
using UnityEngine;

public class ObjCHandler {

	public ObjCHandler () {
	
	}
}
