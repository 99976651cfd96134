/*
 * Serializable holder for one float delay, editable in the Unity Inspector.
 */
using UnityEngine;

[System.Serializable]
public class HideObject {

	public float hide_delay;
}
