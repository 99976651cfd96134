/*
 * Serializable pairing of a GameObject with a float delay for Inspector editing.
 */
using UnityEngine;

[System.Serializable]
public class ParticleEffect {

	public GameObject particelEffect;
	public float particleDelay;
}
