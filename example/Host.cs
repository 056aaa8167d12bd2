// The host's part: builds each scene's objects as the engine would load them (only what the scripts look up), sets
// their serialized fields as the engine does, by reflection, and registers the prefabs. Program and the tests use it.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects and returns the pieces a caller checks. Every builder except Make,
/// Add and Sound first loads a scene, and in the stub engine that destroys every object made so
/// far, so objects from an earlier builder are gone. Resources registrations are kept, since that
/// dictionary is static.
/// </summary>
public static class Host
{
	/// <summary>
	/// With ui true, a RectTransform takes the place of the default Transform, so the object has an
	/// anchoredPosition. The parent is set after that; null leaves the object at the root.
	/// </summary>
	public static GameObject Make(string name, Transform parent = null, bool ui = false)
	{
		GameObject go = new GameObject(name);
		if (ui) go.AddComponent<RectTransform>();
		go.transform.SetParent(parent);
		return go;
	}

	/// <summary>Adds a component and sets its serialized fields, given as name, value pairs.</summary>
	public static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
	{
		// In the stub engine AddComponent runs the script's Awake before the loop below, so Awake
		// sees none of these values; Start, on the first frame, does.
		T c = go.AddComponent<T>();
		// Arguments alternate name, value. An odd count throws when fields[i + 1] is read. A name
		// with no matching field on T makes GetField return null, and then the SetValue call
		// throws. For example, Add<TopUI>(go, "moneyText", text) sets one field.
		for (int i = 0; i < fields.Length; i += 2)
			typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
		return c;
	}

	/// <summary>The sound manager with its two sources; returns the sound effects source.</summary>
	public static AudioSource Sound()
	{
		// Makes three root objects. The returned effect source keeps a list of the clips it
		// played, which callers read to check clicks and swooshes. Each clip is loaded from
		// Resources and is named after its path, so a played entry reads, say, "Audio/Button
		// Click".
		AudioSource sfx = Add<AudioSource>(Make("SFX Source"));
		AudioSource music = Add<AudioSource>(Make("Music Source"), "clip", Resources.Load<AudioClip>("Audio/Music"));
		Add<SoundManager>(Make("SoundManager"), "buttonClick", Resources.Load<AudioClip>("Audio/Button Click"),
			"swhoop", Resources.Load<AudioClip>("Audio/Swhoop"), "sfxSource", sfx, "musicSource", music);
		return sfx;
	}

	public static Text Money()
	{
		// Loading MainMenu first clears earlier objects. The text is made before TopUI so that
		// TopUI's field can point at it.
		SceneManager.LoadScene("MainMenu");
		Text text = Add<Text>(Make("Money Text", null, true));
		Add<TopUI>(Make("Top UI"), "moneyText", text);
		return text;
	}

	public static (CollectionContainer[] pages, Image preview, AudioSource sfx) Collection(int pageCount)
	{
		SceneManager.LoadScene("CollectionScene");
		// The prefab's Icon child sits at index 0, where the tests read an image's icon.
		// Registering the prefab takes it and its child off the scene list, so scene unloads and
		// frames pass over it and it is kept only under that path.
		GameObject prefab = Make("CollectionImage", null, true);
		Add<CollectionImage>(prefab);
		Add<Image>(Make("Icon", prefab.transform, true));
		Resources.Add("Prefabs/UI/CollectionImage", prefab);

		// The tests show that tapping an image plays the click, which needs a SoundManager.
		AudioSource sfx = Sound();
		Image preview = Add<Image>(Make("Preview", null, true));
		CollectionContainer[] pages = new CollectionContainer[pageCount];
		// Pages are numbered from 0. CollectionScene's Start fills each page on the first frame,
		// so pageCount 7 holds items up to 55, with the last page holding one.
		for (int i = 0; i < pageCount; i++)
			pages[i] = Add<CollectionContainer>(Make("Page " + i, null, true), "pageNumber", i);
		Add<CollectionScene>(Make("CollectionScene"), "pages", pages, "previewImage", preview);
		return (pages, preview, sfx);
	}

	public static (MiniEgg[] eggs, EggBounceArea area, Collider2D collider) Gumball(int eggCount)
	{
		SceneManager.LoadScene("GumballScene");
		MiniEgg[] eggs = new MiniEgg[eggCount];
		Rigidbody2D[] bodies = new Rigidbody2D[eggCount];
		for (int i = 0; i < eggCount; i++)
		{
			GameObject egg = Make("MiniEgg " + i);
			// Eggs stand at x = i - 1, so three eggs sit at -1, 0 and 1 around the bounce area at
			// the origin. The tests read this as sideways pushes of -150, 0 and 150.
			egg.transform.position = new Vector3(i - 1, 1, 0);
			Add<SpriteRenderer>(egg);
			bodies[i] = Add<Rigidbody2D>(egg);
			eggs[i] = Add<MiniEgg>(egg);
		}
		// The scene's field takes the eggs' bodies, not the MiniEgg scripts.
		Add<GumballScene>(Make("GumballScene"), "miniEggs", bodies);
		EggBounceArea area = Add<EggBounceArea>(Make("EggBounceArea"));
		// The returned collider is on an object named MiniEggCollider; the tests show that only a
		// collider with that name selects an egg.
		return (eggs, area, Add<Collider2D>(Make("MiniEggCollider")));
	}

	public static FallingEgg Falling()
	{
		// The falling egg is built in the gumball scene, so a Bottom Border exit can be seen
		// switching the loaded scene to PachinkoScene.
		SceneManager.LoadScene("GumballScene");
		GameObject egg = Make("FallingEgg");
		Add<SpriteRenderer>(egg);
		return Add<FallingEgg>(egg);
	}

	public static (HoleIndicator holes, Image[] lamps, Rigidbody2D egg, GameObject stopButton, GameObject tutorial) Pachinko()
	{
		SceneManager.LoadScene("PachinkoScene");
		GameObject tutorial = Make("Finger Tutorial");
		Add<PachinkoScene>(Make("PachinkoScene"), "fingerClickTutorial", tutorial);
		GameObject egg = Make("PachinkoEgg");
		Rigidbody2D body = Add<Rigidbody2D>(egg);
		Add<PachinkoEgg>(egg);

		// There are exactly four lamps. The indicator gets the GameObjects and the caller gets
		// their Images, whose sprite names end in A while lit.
		GameObject[] lamps = new GameObject[4];
		Image[] images = new Image[4];
		for (int i = 0; i < 4; i++)
		{
			lamps[i] = Make("Lamp " + i, null, true);
			images[i] = Add<Image>(lamps[i]);
		}
		GameObject stopButton = Make("Stop Button", null, true);
		HoleIndicator holes = Add<HoleIndicator>(Make("HoleIndicator"), "lamp", lamps, "stopButton", stopButton);
		return (holes, images, body, stopButton, tutorial);
	}

	/// <summary>Sound, music, home and credits buttons at y 0, each with an icon child.</summary>
	public static (Setting setting, RectTransform[] buttons, GameObject blackBg, AudioSource sfx) Settings()
	{
		// Buttons start at anchored y 0 and the black background starts inactive. All four need
		// flags are true. Each sprite is loaded from Resources and named after its path, and the
		// tests compare those names.
		SceneManager.LoadScene("GumballScene");
		AudioSource sfx = Sound();
		string[] names = { "Sound", "Music", "Home", "Credits" };
		RectTransform[] buttons = new RectTransform[4];
		for (int i = 0; i < 4; i++)
		{
			// Each button's icon is child 0, the child callers read.
			buttons[i] = Make(names[i] + " Button", null, true).GetRectTransform();
			Add<Image>(Make("Icon", buttons[i], true));
		}
		GameObject blackBg = Make("Black Background");
		blackBg.SetActive(false);
		Setting setting = Add<Setting>(Make("Setting"), "soundButton", buttons[0], "musicButton", buttons[1],
			"homeButton", buttons[2], "creditsButton", buttons[3], "blackBg", blackBg,
			"soundOnSprite", Resources.Load<Sprite>("Sprites/UI/Sound On"), "soundOffSprite", Resources.Load<Sprite>("Sprites/UI/Sound Off"),
			"musicOnSprite", Resources.Load<Sprite>("Sprites/UI/Music On"), "musicOffSprite", Resources.Load<Sprite>("Sprites/UI/Music Off"),
			"needSoundButton", true, "needMusicButton", true, "needHomeButton", true, "needCreditsButton", true);
		return (setting, buttons, blackBg, sfx);
	}

	public static FlyingText Flying()
	{
		SceneManager.LoadScene("PachinkoScene");
		// The Text shares the object with FlyingText; the tests read its text and alpha there.
		GameObject go = Make("Flying Text", null, true);
		Add<Text>(go);
		return Add<FlyingText>(go);
	}

	public static GlowingStar Star()
	{
		SceneManager.LoadScene("PachinkoScene");
		return Add<GlowingStar>(Make("Glowing Star"));
	}
}
