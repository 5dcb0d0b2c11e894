/*
 * Three popup kinds, Ok, Cancel and CancelOk, valued 0 to 2.
 */
using UnityEngine;

public enum PopUpType
{
	Ok,
	Cancel,
	CancelOk
}
