/*
 * Character unlock status, ordered from locked (-1) to played (3); callers compare ranges of these
 * values, so the order matters.
 */
using UnityEngine;

public class PlayerStatsEnum
{
	public enum PlayerStats
	{
		locked = -1,
		unlockedFromPlayerSelection,
		unlockedFromGamePlay,
		displayedUnlockedAlert,
		playedWithNewCharcter
	}
}
