// One test a job, through the scripts as the host (example/Host.cs) joins them, then the rules the jobs rest on.
using System;
using System.Linq;
using JalmevanAPI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for every test, so the constructor snapshots the static game state
/// and Dispose puts it back. Test parallelization is off because every test shares that state.
/// </summary>
public class JobTests : IDisposable
{
	// Reg, ItemManager and PlayerPrefs are static: each test starts with no saved keys and puts them back.
	readonly int money = Reg.money, eggNumber = Reg.eggNumber, machine = Reg.currentGumballMachine, background = Reg.currentPachinkoBG, eggSet = Reg.currentEggSet;
	/// <summary>
	/// These hold the live arrays themselves, so restoring copies values into them and every
	/// reference to Reg's arrays stays valid.
	/// </summary>
	readonly int[][] arrays = { Reg.unlockedGumballMachine, Reg.unlockedPachinkoBG, Reg.unlockedEggSet, ItemManager.UnlockedItem };
	readonly int[][] kept;

	public JobTests()
	{
		// The arrays hold ints, so a shallow Clone is a full copy.
		kept = arrays.Select(a => (int[])a.Clone()).ToArray();
		// Starting with no keys means Load sees only what the test itself saves.
		PlayerPrefs.DeleteAll();
	}

	public void Dispose()
	{
		(Reg.money, Reg.eggNumber, Reg.currentGumballMachine, Reg.currentPachinkoBG, Reg.currentEggSet) = (money, eggNumber, machine, background, eggSet);
		// Copies back in place rather than replacing the arrays.
		for (int i = 0; i < arrays.Length; i++) kept[i].CopyTo(arrays[i], 0);
		PlayerPrefs.DeleteAll();
		// The stub's ads flag is static, so it is reset for the next test.
		Purchaser.adsRemoved = false;
	}

	/// <summary>
	/// Parses the last space-separated word of a sprite name, for example "Sprites/Telur
	/// Kecil/Telur 7" gives 7. A name that does not end in a number throws.
	/// </summary>
	static int Number(Sprite sprite) => int.Parse(sprite.name.Split(' ').Last());

	/// <summary>
	/// Reads child 0's Image, where Host puts each icon.
	/// </summary>
	static Image Icon(Transform t) => t.GetChild(0).GetComponent<Image>();

	[Fact]
	public void SaveAndLoad_BringProgressBack()
	{
		// Distinct values in every saved slot, so a value loaded from the wrong key would show.
		Reg.money = 4321;
		ItemManager.UnlockedItem[55] = 1;
		Reg.unlockedGumballMachine[4] = Reg.unlockedPachinkoBG[3] = Reg.unlockedEggSet[2] = 1;
		(Reg.currentGumballMachine, Reg.currentPachinkoBG, Reg.currentEggSet) = (4, 3, 2);
		GameData.Save();
		Reg.money = 0;
		// Clearing after the save shows that Load fills the arrays from the store. Index 0 comes
		// back as 1 because Reg's starting arrays had it set when saving.
		foreach (int[] a in arrays) Array.Clear(a);
		(Reg.currentGumballMachine, Reg.currentPachinkoBG, Reg.currentEggSet) = (0, 0, 0);

		GameData.Load();

		Assert.Equal(4321, Reg.money);
		Assert.Equal(1, ItemManager.UnlockedItem[55]);
		Assert.Equal(new[] { 1, 0, 0, 0, 1 }, Reg.unlockedGumballMachine);
		Assert.Equal(new[] { 1, 0, 0, 1 }, Reg.unlockedPachinkoBG);
		Assert.Equal(new[] { 1, 0, 1, 0, 0 }, Reg.unlockedEggSet);
		Assert.Equal((4, 3, 2), (Reg.currentGumballMachine, Reg.currentPachinkoBG, Reg.currentEggSet));
	}

	[Fact]
	public void Load_KeyNeverSaved_KeepsRegDefault_AndTooLongListThrows()
	{
		// Only the egg set key exists. Money stays at Reg's default 150 and backgrounds at {1, 0,
		// 0, 0}, while the egg set takes the saved 3.
		PlayerPrefs.SetInt(GameData.CURRENT_EGG_SET, 3);
		GameData.Load();
		Assert.Equal(150, Reg.money);
		Assert.Equal(new[] { 1, 0, 0, 0 }, Reg.unlockedPachinkoBG);
		Assert.Equal(3, Reg.currentEggSet);

		// A five-entry list for the four background slots makes Load throw.
		PlayerPrefs.SetString(GameData.UNLOCKED_PACHINKO, "1,0,0,0,1");
		Assert.Throws<IndexOutOfRangeException>(GameData.Load);
	}

	[Fact]
	public void TopUI_ShowsCoins_AndCapsAndSavesAtOnce()
	{
		Text text = Host.Money();
		Reg.money = 42;
		Engine.Frame();
		Assert.Equal("42", text.text);
		// Below the cap nothing is written yet.
		Assert.False(PlayerPrefs.HasKey(GameData.MONEY));

		// Over the cap, the text shows 999999 and that value is saved in the same frame.
		Reg.money = 1000000;
		Engine.Frame();
		Assert.Equal("999999", text.text);
		Assert.Equal(999999, PlayerPrefs.GetInt(GameData.MONEY));
	}

	[Fact]
	public void Collection_LaysOutPagesNumberedOn_StopsAt55_AndGeneratesOnce()
	{
		var (pages, _, _) = Host.Collection(7);
		Engine.Frame();

		Vector2 At(int page, int slot) => pages[page].transform.GetChild(slot).gameObject.GetRectTransform().anchoredPosition;
		// A 3 by 3 grid with steps of 116: columns at x -118, -2 and 114, rows at y 71, -45 and
		// -161, so slot 3 starts the second row and slot 8 is bottom right.
		Assert.Equal((-118f, 71f), (At(0, 0).x, At(0, 0).y));
		Assert.Equal((-2f, 71f), (At(0, 1).x, At(0, 1).y));
		Assert.Equal((-118f, -45f), (At(0, 3).x, At(0, 3).y));
		Assert.Equal((114f, -161f), (At(0, 8).x, At(0, 8).y));
		// Pages hold nine items each, numbered from 1, so page 1 starts at item 10 and page 6
		// holds only 55.
		Assert.Equal("CollectionImage 10", pages[1].transform.GetChild(0).gameObject.name);
		Assert.Equal(1, pages[6].transform.childCount);
		Assert.Equal("CollectionImage 55", pages[6].transform.GetChild(0).gameObject.name);

		// A second call leaves nine children, so content is made only once.
		pages[0].GenerateContent();
		Assert.Equal(9, pages[0].transform.childCount);
	}

	[Fact]
	public void CollectionImage_LockedBlackUnlockedWhite_AndTapPreviewsWithTint()
	{
		// Item 1 is locked and item 2 unlocked; they sit in slots 0 and 1.
		ItemManager.UnlockedItem[2] = 1;
		var (pages, preview, sfx) = Host.Collection(1);
		Engine.Frame();
		Transform locked = pages[0].transform.GetChild(0), unlocked = pages[0].transform.GetChild(1);
		Assert.Equal("Sprites/GiftItems/Item 1", Icon(locked).sprite.name);
		Assert.Equal(Color.black, Icon(locked).color);
		Assert.Equal(Color.white, Icon(unlocked).color);

		// A tap plays the click and copies the icon's sprite and tint into the preview, black for
		// a locked item.
		locked.GetComponent<CollectionImage>().OnClick();
		Assert.Equal("Audio/Button Click", sfx.played.Last());
		Assert.Equal((Icon(locked).sprite, Color.black), (preview.sprite, preview.color));
		unlocked.GetComponent<CollectionImage>().OnClick();
		Assert.Equal((Icon(unlocked).sprite, Color.white), (preview.sprite, preview.color));
	}

	[Fact]
	public void MiniEggs_TakeTheirSetsBlockOfTen_OtherSetGivesZero()
	{
		// First sprite number for sets 0 to 4: set 0 gives 41 to 50, set 1 gives 1 to 10, and so
		// on up by ten. Set 5 has no block and gives 0.
		int[] firsts = { 41, 1, 11, 21, 31 };
		for (int set = 0; set <= 5; set++)
		{
			Reg.currentEggSet = set;
			// Each pass rebuilds the scene, so earlier eggs are gone.
			var (eggs, _, _) = Host.Gumball(10);
			Engine.Frame();
			foreach (MiniEgg egg in eggs)
			{
				int n = Number(egg.GetComponent<SpriteRenderer>().sprite);
				if (set < 5) Assert.InRange(n, firsts[set], firsts[set] + 9);
				else Assert.Equal(0, n);
			}
		}
	}

	[Fact]
	public void MiniEggs_PushedByTaps_AndOnlyMiniEggColliderSelects()
	{
		var (eggs, area, collider) = Host.Gumball(3);
		Engine.Frame();
		area.gameObject.SendMessage("OnMouseDown");
		// Eggs at x -1, 0 and 1 with the area at 0 and a push force of 150: x gets 150 times the
		// offset, y gets 150.
		Assert.Equal(new[] { (-150f, 150f), (0f, 150f), (150f, 150f) }, eggs.Select(e => (e.GetComponent<Rigidbody2D>().velocity.x, e.GetComponent<Rigidbody2D>().velocity.y)));
		// A tap on the egg itself adds another 150 upward, so y reaches 300.
		eggs[2].gameObject.SendMessage("OnMouseDown");
		Assert.Equal(300, eggs[2].GetComponent<Rigidbody2D>().velocity.y);

		Reg.eggNumber = -1;
		// A collider with another name leaves the selection at -1.
		eggs[1].gameObject.SendMessage("OnTriggerEnter2D", Host.Add<Collider2D>(Host.Make("Wall")));
		Engine.Frame();
		Assert.Equal(-1, Reg.eggNumber);

		// The MiniEggCollider selects this egg's number and is destroyed at the end of the frame.
		// The egg itself is still there after one frame and gone within 0.1 s.
		eggs[1].gameObject.SendMessage("OnTriggerEnter2D", collider);
		Engine.Frame();
		Assert.Equal(Number(eggs[1].GetComponent<SpriteRenderer>().sprite), Reg.eggNumber);
		Assert.False(collider);
		Assert.True(eggs[1]);
		Engine.Run(0.1f);
		Assert.False(eggs[1]);
	}

	[Fact]
	public void FallingEgg_PicksOneToTen_AndOnlyBottomBorderLoadsPachinko()
	{
		// Start picks the egg, so one frame is needed before it is read.
		FallingEgg egg = Host.Falling();
		Engine.Frame();
		Assert.InRange(Reg.eggNumber, 1, 10);
		Assert.Equal("Sprites/Telur Kecil/Telur " + Reg.eggNumber, egg.GetComponent<SpriteRenderer>().sprite.name);

		// Leaving through Top Border keeps the gumball scene; only Bottom Border loads Pachinko.
		egg.gameObject.SendMessage("OnTriggerExit2D", Host.Add<Collider2D>(Host.Make("Top Border")));
		Assert.Equal("GumballScene", SceneManager.loadedScene);
		egg.gameObject.SendMessage("OnTriggerExit2D", Host.Add<Collider2D>(Host.Make("Bottom Border")));
		Assert.Equal("PachinkoScene", SceneManager.loadedScene);
	}

	[Fact]
	public void HoleIndicator_LightsLampsInTurn_FirstAfter01ThenEvery015_Wrapping()
	{
		// Background 1 uses the lamp sprites named 2A when lit and 2B when dark.
		Reg.currentPachinkoBG = 1;
		var (_, lamps, body, _, _) = Host.Pachinko();
		int Lit() => Array.FindIndex(lamps, l => l.sprite.name == "Sprites/Pachinko/2A");

		// Steps of 0.01 s make the switch times exact: 9 frames is 0.09 s, still lamp 0.
		Engine.Run(0.09f, 0.01f);
		Assert.Equal(0, Lit());
		Assert.All(lamps.Skip(1), l => Assert.Equal("Sprites/Pachinko/2B", l.sprite.name));
		Assert.Equal(RigidbodyType2D.Static, body.bodyType);
		// Elapsed times 0.12, 0.24, 0.28, 0.44 and 0.60 s give lamps 1, 1, 2, 3 and 0: the
		// switches come at 0.1, 0.25, 0.4 and 0.55 s, and the fourth wraps to lamp 0.
		float[] times = { 0.03f, 0.12f, 0.04f, 0.16f, 0.16f };
		int[] lit = { 1, 1, 2, 3, 0 };
		for (int i = 0; i < times.Length; i++)
		{
			Engine.Run(times[i], 0.01f);
			Assert.Equal(lit[i], Lit());
		}
	}

	[Fact]
	public void StopLamp_StopsAndDropsTheEggOverItsHole()
	{
		// Hole x for lamps 0 to 3, 0.8 apart around 0.
		float[] holeX = { -1.2f, -0.4f, 0.4f, 1.2f };
		for (int hole = 0; hole < 4; hole++)
		{
			var (holes, lamps, body, stopButton, tutorial) = Host.Pachinko();
			int Lit() => Array.FindIndex(lamps, l => l.sprite.name.EndsWith("A"));
			// Runs frames until the wanted lamp is lit, so each hole gets stopped once.
			do Engine.Frame(); while (Lit() != hole);
			holes.StopLamp();
			// Half a second after the stop, the egg still waits Static at x 0.
			Engine.Run(0.5f);
			Assert.False(stopButton);
			Assert.False(tutorial.activeSelf);
			Assert.True(PachinkoScene.instance.eggDropped);
			Assert.Equal((0f, RigidbodyType2D.Static), (body.transform.position.x, body.bodyType));

			// A second later the same lamp is lit and the egg stands over its hole as a Dynamic
			// body.
			Engine.Run(1);
			Assert.Equal(hole, Lit());
			Assert.Equal((holeX[hole], RigidbodyType2D.Dynamic), (body.transform.position.x, body.bodyType));
		}
	}

	[Fact]
	public void Setting_SlidesButtons105Apart_IgnoringClicksDuringSlide()
	{
		var (setting, buttons, blackBg, sfx) = Host.Settings();
		Engine.Frame();
		setting.OnSettingClick();
		Assert.True(blackBg.activeSelf);
		// Clicks within the slide are dropped. After 0.4 s in all, the buttons sit 105 apart.
		Engine.Run(0.1f);
		setting.OnSettingClick();
		Engine.Run(0.3f);
		Assert.Equal(new[] { -105f, -210f, -315f, -420f }, buttons.Select(b => b.anchoredPosition.y));
		Assert.True(blackBg.activeSelf);
		// Only one click sound was played, so the ignored click made no sound.
		Assert.Equal(new[] { "Audio/Button Click", "Audio/Swhoop" }, sfx.played);

		// Closing brings every button back to 0 and hides the background.
		setting.OnSettingClick();
		Engine.Run(0.4f);
		Assert.All(buttons, b => Assert.Equal(0, b.anchoredPosition.y));
		Assert.False(blackBg.activeSelf);
	}

	[Fact]
	public void Setting_MutesAndSwapsIcons_GoesHome_OpensCredits()
	{
		var (setting, buttons, _, sfx) = Host.Settings();
		Engine.Frame();
		Assert.Equal(("Sprites/UI/Sound On", "Sprites/UI/Music On"), (Icon(buttons[0]).sprite.name, Icon(buttons[1]).sprite.name));
		setting.ClickSound();
		setting.ClickMusic();
		Assert.Equal(("Sprites/UI/Sound Off", "Sprites/UI/Music Off"), (Icon(buttons[0]).sprite.name, Icon(buttons[1]).sprite.name));
		Assert.True(SoundManager.instance.GetMutedSFX() && SoundManager.instance.GetMutedMusic());
		// Both sources are muted, so nothing is played.
		SoundManager.PlayButtonClick();
		Assert.Empty(sfx.played);

		setting.ClickSound();
		setting.ClickMusic();
		Assert.Equal(("Sprites/UI/Sound On", "Sprites/UI/Music On"), (Icon(buttons[0]).sprite.name, Icon(buttons[1]).sprite.name));
		// After unmuting, credits plays the single click and opens a clone named after the
		// Resources path.
		setting.ClickCredits();
		Assert.True(GameObject.Find("Prefabs/Credits(Clone)"));
		Assert.Equal("Audio/Button Click", sfx.played.Single());
		setting.ClickHome();
		Assert.Equal("MainMenu", SceneManager.loadedScene);
	}

	[Fact]
	public void FlyingText_RisesFadesInAndOut_AndIsGoneAfter08()
	{
		FlyingText flying = Host.Flying();
		flying.Set(7, new Vector2(10, 100));
		Text text = flying.GetComponent<Text>();
		Assert.Equal("+7", text.text);
		// At 0.05 s the text is partway through fading in.
		Engine.Run(0.05f);
		Assert.InRange(text.color.a, 0.01f, 0.99f);
		Engine.Run(0.35f);
		// 0.4 s in, it has risen 75 from y 100 at full alpha; precision 0 compares whole numbers.
		Assert.Equal(175, flying.gameObject.GetRectTransform().anchoredPosition.y, 0);
		Assert.Equal(1, text.color.a);
		Engine.Run(0.35f);
		Assert.True(flying);
		Assert.InRange(text.color.a, 0.01f, 0.99f);
		// Still there at 0.75 s while fading out, and gone by 0.85 s.
		Engine.Run(0.1f);
		Assert.False(flying);
	}

	[Fact]
	public void GlowingStar_Turns08DegreesEachFrame()
	{
		GlowingStar star = Host.Star();
		// Ten frames at 0.8 degrees a frame give 8.
		Engine.Run(10 / 60f);
		Assert.Equal(8, star.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void IAPItems_InitAction_HangsRemoveAdsOnFirstProduct()
	{
		// Product 1's handler leaves the ads alone; only product 0's removes them.
		IAPItems.InitAction();
		IAPItems.productList[1].OnPurchaseSucceed();
		Assert.False(Purchaser.adsRemoved);
		IAPItems.productList[0].OnPurchaseSucceed();
		Assert.True(Purchaser.adsRemoved);
	}

	[Fact]
	public void ExtensionMethod_MovesKeepOtherAxes_MouseKeepsDepth_DelayActionWaits()
	{
		GameObject go = Host.Make("Thing", null, true);
		go.transform.position = new Vector3(1, 2, 3);
		// Starting at (1, 2, 3), the three calls leave x at 6 and y at -1, with z kept.
		go.MoveX(5);
		go.SlideX(1);
		go.MoveLocalY(-1);
		Assert.Equal((6f, -1f, 3f), (go.transform.position.x, go.transform.position.y, go.transform.position.z));
		// Moves the anchored y only: its x stays 0 and the world x stays 6.
		go.GetRectTransform().MoveY(7);
		Assert.Equal((0f, 7f, 6f), (go.GetRectTransform().anchoredPosition.x, go.GetRectTransform().anchoredPosition.y, go.transform.position.x));
		// The stub camera maps (200, 300) to (2, 3, -10). With 0.5 the object lands at (2.5, 3)
		// and keeps its own depth of 3.
		Input.mousePosition = new Vector3(200, 300, 0);
		go.SetToMousePos(0.5f);
		Assert.Equal((2.5f, 3f, 3f), (go.transform.position.x, go.transform.position.y, go.transform.position.z));
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		// Alpha goes from 1 to 0.75.
		renderer.DecreaseAlpha(0.25f);
		Assert.Equal(0.75f, renderer.color.a);

		bool ran = false;
		// The delayed action has not run after 9 frames (0.15 s) and has run by 15 frames (0.25
		// s), so the 0.2 s wait falls between them.
		Host.Add<GlowingStar>(go).DelayAction(() => ran = true, 0.2f);
		Engine.Run(0.15f);
		Assert.False(ran);
		Engine.Run(0.1f);
		Assert.True(ran);
	}
}
