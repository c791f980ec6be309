/*
 * Shared static data for the game. It holds the Tool enum, PlayerPrefs keys (mostly prefixed with
 * GAME_NAME), scene names and in-app product ids with their currency keys. It also has two helpers
 * that compare BeardDetails lists by name and type.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public static class Utility
{
	/// <summary>
	/// Order matters: callers cast these to int indices, and the names also serve as PlayerPrefs
	/// unlock keys.
	/// </summary>
	public enum Tool
	{
		RAZOR_1,
		RAZOR_2,
		RAZOR_3,
		TRIMMER_1,
		TRIMMER_2,
		TRIMMER_3,
		SCISSOR,
		COMB_1,
		COMB_2,
		SHAVING_LOTION,
		SHOWER,
		TOWEL,
		PERFUME,
		NONE,
		SCISSORFORBEARD,
		COLORTOOL,
		HEMOSTATIC_PENCIL,
		FOAM_BRUSH
	}

	/// <summary>
	/// Static field initializers run in textual order, so every key built from GAME_NAME must stay
	/// below it.
	/// </summary>
	public static string GAME_NAME = "BarberShop3D_";
	public static string COIN = GAME_NAME + "coin";
	public static string LEVEL_NUMBER = GAME_NAME + "Level_Number_";
	public static string LAST_STATE = GAME_NAME + "Last_State";
	public static string COMPLETE = GAME_NAME + "Complete";
	public static string FAILED = GAME_NAME + "Failed";

	public static string Sound = GAME_NAME + "Sound";
	public static string Music = GAME_NAME + "Music";

	public static string MAIN_MENU = "MainMenu";
	public static string LEVEL_SELECTION = "LevelSelection";
	public static string SHOP = "Shop";
	public static string GAME_PLAY = "GamePlay";
	public static string LEVEL_TASK = "LevelTask";
	public static string TASK_COMPLETE = "Task Complete";
	public static string ANIMATION = "Animation";
	public static string Firsttime = "Firsttime";
	public static string FirsttimeDate = "FirsttimeDate";
	public static string FirsttimeHour = "FirsttimeHour";
	public static string DAYOF_YEAR = "Day_Of_Year";
	public static string FREE_MODE = "UpdateFreeMode";
	public static string WELLDONE_SCENE = "WelDoneScene";
	public static string FreeMode1stTime = "FreeMode1stTime";

	public const string COIN_PACK_1 = "co.elsalio.barber.shop.simulator.3d.200coins";
	public const string COIN_PACK_2 = "co.elsalio.barber.shop.simulator.3d.500coins";
	public const string COIN_PACK_3 = "co.elsalio.barber.shop.simulator.3d.1000coins";
	/// <summary>
	/// These use the same "Currency " plus product id form that ShopItem reads for its price label.
	/// </summary>
	public static string PACK_1_CURRENCY = "Currency " + COIN_PACK_1;
	public static string PACK_2_CURRENCY = "Currency " + COIN_PACK_2;
	public static string PACK_3_CURRENCY = "Currency " + COIN_PACK_3;

	/// <summary>
	/// Matches on name and type, not reference, and returns list1's own objects. It scans every
	/// pair, so an item is added once per matching list2 entry and duplicates in list2 repeat it.
	/// </summary>
	public static List<BeardDetails> FindCommon ( List<BeardDetails> list1, List<BeardDetails> list2)
	{
		List<BeardDetails> tempCollection = new List<BeardDetails>();
		for(int i = 0; i < list1.Count; i++)
		{
			for (int j = 0; j < list2.Count; j++)
			{
				if(list1 [i].name == list2 [j].name && list1[i].type == list2[j].type)
				tempCollection.Add(list1[i]);
			}
		}
		return tempCollection;
	}

	/// <summary>
	/// Example: list1 {A type t, B type t} and list2 {A type t, B type u} give common {A} and
	/// difference {B}, since B's types differ. list1 is copied, so it is left unchanged.
	/// </summary>
	public static List<BeardDetails> Difference ( List<BeardDetails> list1, List<BeardDetails> list2)
	{
		var commonList = Utility.FindCommon(list1, list2);
		var tempCollection = list1.ToList();
		tempCollection.RemoveAll(item => commonList.Contains(item));
		return tempCollection;
	}

	public static string LAST_UNLOCKED_LEVEL = GAME_NAME + "LastUnlockedLevel";
	public static string NEXT_FACE = GAME_NAME + "NextFace";
    public static string LAST_BEARD_STYLE = GAME_NAME + "LastBeardStyle";
	public static string GAMECOMPLETE = GAME_NAME + "GameComplete";
    /// <summary>
    /// These two keys lack the GAME_NAME prefix; FreeBarberModeController uses them to carry the
    /// task type across a restart.
    /// </summary>
    public static string FREEMODE_RANDOMNUMBER = "FreeMode";
    public static string IsRestartFreeMode = "IsRestartFreeMode";
}
