// The start: plays the host's part on the stand-in engine from stubs/. It builds each scene (Host), runs frames, taps
// and drops as a player would, and prints what the game's scripts answer, one job after another.
using System;
using System.Linq;
using JalmevanAPI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Prints one result line, "== job: what", so each job's answers stand apart from the engine's
// [Scene] and [Audio] lines.
static void Say(string job, string what) => Console.WriteLine($"== {job}: {what}");

// 1. Progress is loaded at the start.
GameData.Load();
// Nothing is saved yet, so every value keeps Reg's default; the tests show money is 150 in that
// case.
Say("Load", $"money {Reg.money}");

// 2. Coin counter.
Text moneyText = Host.Money();
// A frame has to run before the counter shows a value; the tests read the text only after a frame.
Engine.Frame();
Say("Coins", "shown " + moneyText.text);
// 1,250,000 is over the cap the tests show, 999999, so the counter shows 999999 and that number is
// saved.
Reg.money = 1250000;
Engine.Frame();
Say("Coins", $"after 1,250,000: shown {moneyText.text}, saved {PlayerPrefs.GetInt(GameData.MONEY)}");

// 3-4. Collection book, with items 2 and 12 unlocked.
ItemManager.UnlockedItem[2] = 1;
ItemManager.UnlockedItem[12] = 1;
var (pages, preview, _) = Host.Collection(7);
Engine.Frame();
// Seven pages of nine slots would hold 63, but items stop at 55: pages 0 to 5 print 9 and page 6
// prints 1.
for (int p = 0; p < pages.Length; p++)
	Say("Collection", $"page {p}: {pages[p].transform.childCount} images");
for (int i = 0; i < pages[1].transform.childCount; i++)
{
	Transform image = pages[1].transform.GetChild(i);
	Say("Collection", $"{image.gameObject.name} at {image.gameObject.GetRectTransform().anchoredPosition}, {image.GetChild(0).GetComponent<Image>().sprite}, tint {image.GetChild(0).GetComponent<Image>().color}");
}
// Slot 0 holds locked item 1 and slot 1 holds unlocked item 2, so the preview turns black and then
// white.
foreach (int slot in new[] { 0, 1 })
{
	pages[0].transform.GetChild(slot).GetComponent<CollectionImage>().OnClick();
	Say("Collection", $"tap {pages[0].transform.GetChild(slot).gameObject.name}: preview {preview.sprite}, tint {preview.color}");
}

// 5. Gumball machine, egg set 1.
Reg.currentEggSet = 1;
var (eggs, area, collider) = Host.Gumball(3);
Engine.Frame();
foreach (MiniEgg egg in eggs)
	Say("Gumball", $"{egg.gameObject.name}: {egg.GetComponent<SpriteRenderer>().sprite}");
// SendMessage delivers the tap as the engine's mouse input would. With eggs at x -1, 0 and 1 and
// the area at 0, the pushes print as (-150, 150), (0, 150) and (150, 150).
area.gameObject.SendMessage("OnMouseDown");
Say("Gumball", "tap the bounce area, pushes " + string.Join(" ", eggs.Select(e => e.GetComponent<Rigidbody2D>().velocity)));
// Touching the MiniEggCollider selects that egg. The frame after it lets the end-of-frame Destroy
// remove the collider while the egg is still there.
eggs[1].gameObject.SendMessage("OnTriggerEnter2D", collider);
Engine.Frame();
Say("Gumball", $"selected egg {Reg.eggNumber}; collider there: {(bool)collider}; egg there: {(bool)eggs[1]}");
// 0.1 s is six frames at 60 a second, which is enough for the egg to go as well.
Engine.Run(0.1f);
Say("Gumball", $"0.1 s later, egg there: {(bool)eggs[1]}");

// 6. Falling egg.
FallingEgg falling = Host.Falling();
// The frame runs the falling egg's Start; the tests show its sprite matches Reg.eggNumber, which
// is 1 to 10.
Engine.Frame();
Say("Falling egg", $"egg {Reg.eggNumber}, {falling.GetComponent<SpriteRenderer>().sprite}");
// Only a Bottom Border exit changes the scene: Left Border leaves GumballScene loaded, then Bottom
// Border loads PachinkoScene.
falling.gameObject.SendMessage("OnTriggerExit2D", Host.Add<Collider2D>(Host.Make("Left Border")));
Say("Falling egg", "left through Left Border, scene " + SceneManager.loadedScene);
falling.gameObject.SendMessage("OnTriggerExit2D", Host.Add<Collider2D>(Host.Make("Bottom Border")));
Say("Falling egg", "left through Bottom Border, scene " + SceneManager.loadedScene);

// 7. Pachinko drop.
var (holes, lamps, body, stopButton, tutorial) = Host.Pachinko();
// The first sample comes at 0.05 s and the rest every 0.15 s after it. By the tests' timing the
// lit lamp moves on at 0.1 s and then every 0.15 s, so each sample falls mid-step: lamps 0, 1, 2,
// 3, 0, 1, with the egg held Static.
for (int i = 0; i < 6; i++)
{
	Engine.Run(i == 0 ? 0.05f : 0.15f);
	Say("Pachinko", $"{0.05f + 0.15f * i:0.00} s: lit lamp {Array.FindIndex(lamps, l => l.sprite.name.EndsWith("A"))}, egg {body.bodyType}");
}
// As the tests check, stopping destroys the stop button at the end of the frame, hides the finger
// tutorial and marks the egg dropped.
holes.StopLamp();
Engine.Frame();
Say("Pachinko", $"stopped: stop button there: {(bool)stopButton}, tutorial shown: {tutorial.activeSelf}, egg dropped: {PachinkoScene.instance.eggDropped}");
// By 1.5 s the egg has moved over the lit hole's x, one of -1.2, -0.4, 0.4 or 1.2, and turned
// Dynamic.
Engine.Run(1.5f);
Say("Pachinko", $"hole {Array.FindIndex(lamps, l => l.sprite.name.EndsWith("A"))}, egg x {body.transform.position.x}, {body.bodyType}");

// 8. Settings menu.
var (setting, buttons, blackBg, sfx) = Host.Settings();
Engine.Frame();
// The second click comes 0.1 s into the slide and is ignored. After 0.4 s in all, the buttons rest
// 105 apart, at -105, -210, -315 and -420, with the black background on.
setting.OnSettingClick();
Engine.Run(0.1f);
setting.OnSettingClick();
Engine.Run(0.3f);
Say("Settings", $"opened, a click during the slide ignored: y {string.Join(" ", buttons.Select(b => b.anchoredPosition.y))}, black background {blackBg.activeSelf}");
// Closing slides the buttons back to 0 and turns the background off.
setting.OnSettingClick();
Engine.Run(0.4f);
Say("Settings", $"closed: y {string.Join(" ", buttons.Select(b => b.anchoredPosition.y))}, black background {blackBg.activeSelf}");
// With both muted, the count taken before PlayButtonClick shows it adds nothing, because
// SoundManager skips effects while the effect source is muted.
setting.ClickSound();
setting.ClickMusic();
int played = sfx.played.Count;
SoundManager.PlayButtonClick();
Say("Settings", $"sound and music muted: icons {buttons[0].GetChild(0).GetComponent<Image>().sprite}, {buttons[1].GetChild(0).GetComponent<Image>().sprite}; a click plays {sfx.played.Count - played} sounds");
// Clicking again unmutes each one and swaps the icons back to On.
setting.ClickSound();
setting.ClickMusic();
Say("Settings", $"unmuted: icons {buttons[0].GetChild(0).GetComponent<Image>().sprite}, {buttons[1].GetChild(0).GetComponent<Image>().sprite}");
setting.ClickCredits();
// The name is the Resources path plus (Clone), because the stub engine names an unparented copy
// that way.
Say("Settings", "credits open: " + (bool)GameObject.Find("Prefabs/Credits(Clone)"));
setting.ClickHome();
Say("Settings", "home: scene " + SceneManager.loadedScene);

// 9. Flying "+N" text.
FlyingText flying = Host.Flying();
// Shows +25 starting at y 100. The tests show the text rises 75 in 0.4 s at full alpha, then fades
// and is destroyed between 0.75 and 0.85 s; a destroyed object tests false and prints as gone.
flying.Set(25, new Vector2(0, 100));
Text label = flying.GetComponent<Text>();
for (int i = 0; i < 4; i++)
{
	Engine.Run(0.2f);
	Say("Flying text", flying ? $"{0.2f * (i + 1):0.0} s: {label.text} at y {flying.gameObject.GetRectTransform().anchoredPosition.y:0.#}, alpha {label.color.a:0.##}" : "gone");
}

// 10. Glowing star.
GlowingStar star = Host.Star();
// One second is 60 frames; at the tests' 0.8 degrees a frame, the star reaches 48.
Engine.Run(1);
Say("Glowing star", $"after 60 frames: {star.transform.eulerAngles.z:0.#} degrees");

// 11. In-app purchases, hung on the products as the billing layer does at start.
IAPItems.InitAction();
foreach (ProductData product in IAPItems.productList)
	Say("Purchases", $"{product.name} ({product.type}, {product.androidId}): handler {product.OnPurchaseSucceed != null}, bought {Purchaser.BuyProduct(product)}");
Say("Purchases", "ads removed: " + Purchaser.adsRemoved);

// 1. Progress is saved at the end and comes back after a reload.
Reg.money = 777;
Reg.unlockedPachinkoBG[2] = 1;
Reg.currentPachinkoBG = 2;
GameData.Save();
Reg.money = 0;
// Items 2 and 12, unlocked earlier, come back from the save.
Array.Clear(ItemManager.UnlockedItem);
Array.Clear(Reg.unlockedPachinkoBG);
Reg.currentPachinkoBG = 0;
GameData.Load();
Say("Save", $"after a reload: money {Reg.money}, items {string.Join(",", ItemManager.UnlockedItem)}");
Say("Save", $"machines {string.Join(",", Reg.unlockedGumballMachine)}, backgrounds {string.Join(",", Reg.unlockedPachinkoBG)}, egg sets {string.Join(",", Reg.unlockedEggSet)}, current {Reg.currentGumballMachine}/{Reg.currentPachinkoBG}/{Reg.currentEggSet}");
