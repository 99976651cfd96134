/*
 * Lists the character prefabs; the first instance to wake becomes the shared instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerList : MonoBehaviour {

	public List<PlayerData> players;
	public static PlayerList instance;

	void Awake () {
		if(instance == null)
		{
			instance = this;
		}
	}
	
}
