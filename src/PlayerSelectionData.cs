/*
 * Inspector references and state for one character tile, read and written by PlayerSelection.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelectionData : MonoBehaviour {

	public int number;	
	public Button unlockButton; 
	public Toggle selectButton; 
	public RawImage playerBgImage;
	/// <summary>
	/// PlayerSelection uses index 0 for locked, 1 for unlocked but not yet played, 2 for selected
	/// or played, and 3 for played but not selected.
	/// </summary>
	public Texture[] levelBgTextures;
	
	
	[HideInInspector]
	public GameObject playerSampleRef;
	
	[HideInInspector]
	public PlayerData playersData;

	[HideInInspector]
	public static int targetNumber;
	[HideInInspector]
	public int current_X_Value;
	[HideInInspector]
	public string targetMessage;

	public RawImage playerImage;
	
}
