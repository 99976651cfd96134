/*
 * Holds two brick colours, yellow and cyan by default, reached through a static instance set in
 * Awake.
 */
using UnityEngine;

public class ColorRefGroundBricks : MonoBehaviour
{
	public static ColorRefGroundBricks instance;

	public Color brickColor=Color.yellow;
	public Color brickResetColor=Color.cyan;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
}
