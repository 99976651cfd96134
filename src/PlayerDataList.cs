/*
 * An asset holding a list of character data, creatable from the PlayerDataList menu entry.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "NewPlayerDataList", menuName = "PlayerDataList")]
public class PlayerDataList : ScriptableObject {
	
	public List<PlayerData> playersData;
	
}
