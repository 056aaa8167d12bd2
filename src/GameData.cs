/*
 * Persists the static state in Reg and ItemManager to PlayerPrefs. Single values are stored as
 * ints, and each array is stored as one comma-joined string of ints. Save writes money, the
 * unlocked items and the game-set data. Load reads each key back only if it exists, so any missing
 * key leaves the default field values from Reg and ItemManager in place. Arrays are parsed element
 * by element into the existing arrays, so a stored list longer than its array throws, and a
 * shorter one leaves the remaining slots unchanged.
 */
using System;
using UnityEngine;
using Firebase;
using Firebase.Database;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class GameData
{
    public const string MONEY = "MONEY";
    public const string UNLOCKED_ITEMS = "UNLOCKED_ITEMS";
    public const string UNLOCKED_GUMBALL_MACHINE = "UNLOCKED_GUMBALL_MACHINE";
    public const string UNLOCKED_PACHINKO = "UNLOCKED_PACHINKO";
    public const string UNLOCKED_EGG_SET = "UNLOCKED_EGG_SET";
    public const string CURRENT_GUMBALL_MACHINE = "CURRENT_GUMBALL_MACHINE";
    public const string CURRENT_PACHINKO = "CURRENT_PACHINKO";
    public const string CURRENT_EGG_SET = "CURRENT_EGG_SET";

    public static void Save()
    {
        PlayerPrefs.SetInt(MONEY, Reg.money);
        SaveUnlockedItems();
        SaveGameSet();
    }

    public static void Load()
    {
        // On a first run the key is absent and Reg.money keeps its default of 150.
        if (PlayerPrefs.HasKey(MONEY))
        {
            Reg.money = PlayerPrefs.GetInt(MONEY);
        }

        LoadUnlockedItems();
        LoadGameSet();
    }

    static void SaveUnlockedItems()
    {
        // Builds "a,b,c," by appending a comma after every element.
        string str = string.Empty;
        for (int i = 0; i < ItemManager.UnlockedItem.Length; i++)
        {
            str += ItemManager.UnlockedItem[i].ToString() + ",";
        }
        // Trims the trailing comma: [1,0,0] becomes "1,0,0," and then "1,0,0". This assumes the
        // array has at least one element.
        str = str.Substring(0, str.Length - 1);

        PlayerPrefs.SetString(UNLOCKED_ITEMS, str);
    }

    static void LoadUnlockedItems()
    {
        if (PlayerPrefs.HasKey(UNLOCKED_ITEMS))
        {
            // Split returns one string per stored element; int.Parse throws if any of them is not
            // a plain integer.
            string[] strArray = PlayerPrefs.GetString(UNLOCKED_ITEMS).Split(',');

            for (int i = 0; i < strArray.Length; i++)
            {
                // Writes by index into the fixed 56-slot array instead of replacing it.
                ItemManager.UnlockedItem[i] = int.Parse(strArray[i]);
            }

        }
    }

    static void SaveGameSet()
    {
        string str = string.Empty;

        // Each of the three unlock arrays goes through the same join-and-trim as
        // SaveUnlockedItems, under its own key.
        for (int i = 0; i < Reg.unlockedGumballMachine.Length; i++)
        {
            str += Reg.unlockedGumballMachine[i].ToString() + ",";
        }
        str = str.Substring(0, str.Length - 1);

        PlayerPrefs.SetString(UNLOCKED_GUMBALL_MACHINE, str);

        str = string.Empty;

        for (int i = 0; i < Reg.unlockedPachinkoBG.Length; i++)
        {
            str += Reg.unlockedPachinkoBG[i].ToString() + ",";
        }
        str = str.Substring(0, str.Length - 1);
        PlayerPrefs.SetString(UNLOCKED_PACHINKO, str);

        str = string.Empty;
        for (int i = 0; i < Reg.unlockedEggSet.Length; i++)
        {
            str += Reg.unlockedEggSet[i].ToString() + ",";
        }
        str = str.Substring(0, str.Length - 1);
        PlayerPrefs.SetString(UNLOCKED_EGG_SET, str);

        // The current selections are stored as plain ints, not strings.
        PlayerPrefs.SetInt(CURRENT_GUMBALL_MACHINE, Reg.currentGumballMachine);
        PlayerPrefs.SetInt(CURRENT_PACHINKO, Reg.currentPachinkoBG);
        PlayerPrefs.SetInt(CURRENT_EGG_SET, Reg.currentEggSet);

    }


    static void LoadGameSet()
    {
        // One buffer is reused for all three arrays; each block only runs when its own key exists.
        string[] strArray = null;

        if (PlayerPrefs.HasKey(UNLOCKED_GUMBALL_MACHINE))
        {
            strArray = PlayerPrefs.GetString(UNLOCKED_GUMBALL_MACHINE).Split(',');

            for (int i = 0; i < strArray.Length; i++)
            {
                Reg.unlockedGumballMachine[i] = int.Parse(strArray[i]);
            }
        }

        if (PlayerPrefs.HasKey(UNLOCKED_PACHINKO))
        {
            strArray = PlayerPrefs.GetString(UNLOCKED_PACHINKO).Split(',');

            for (int i = 0; i < strArray.Length; i++)
            {
                Reg.unlockedPachinkoBG[i] = int.Parse(strArray[i]);
            }
        }

        if (PlayerPrefs.HasKey(UNLOCKED_EGG_SET))
        {
            strArray = PlayerPrefs.GetString(UNLOCKED_EGG_SET).Split(',');

            for (int i = 0; i < strArray.Length; i++)
            {
                Reg.unlockedEggSet[i] = int.Parse(strArray[i]);
            }
        }

        if (PlayerPrefs.HasKey(CURRENT_GUMBALL_MACHINE))
        {
            Reg.currentGumballMachine = PlayerPrefs.GetInt(CURRENT_GUMBALL_MACHINE);
        }

        if (PlayerPrefs.HasKey(CURRENT_PACHINKO))
        {
            Reg.currentPachinkoBG = PlayerPrefs.GetInt(CURRENT_PACHINKO);
        }

        if (PlayerPrefs.HasKey(CURRENT_EGG_SET))
        {
            Reg.currentEggSet = PlayerPrefs.GetInt(CURRENT_EGG_SET);
        }


    }



}
