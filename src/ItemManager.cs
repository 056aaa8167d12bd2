/*
 * Shared per-item unlock values with 56 slots (TotalItem + 1), persisted by GameData.
 */
using UnityEngine;

public class ItemManager
{
	public static int[] UnlockedItem = new int[TotalItem + 1];

	public const int TotalItem = 55;
}
