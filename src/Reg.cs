/*
 * Static game state whose defaults stay in use until GameData.Load replaces them. In each unlock
 * array only index 0 starts at 1.
 */
using UnityEngine;

public class Reg
{
	public static int eggNumber = 1;
	public static bool tutorialIsRunning = true;
	public static int money = 150;

	// Gumball Machine
	public static int currentGumballMachine = 0;
	public static int currentPachinkoBG = 0;
	public static int currentEggSet = 0;

	public static int[] unlockedGumballMachine = new int[5] {
		1,
		0,0,0,0
	};

	public static int[] unlockedPachinkoBG = new int[4]{
		1,
		0,0,0
	};

	public static int[] unlockedEggSet = new int[5]{
		1,
		0,0,0,0
	};
}
