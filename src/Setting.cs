/*
 * Slides a set of settings buttons open and closed with LeanTween. Start records the sound
 * button's y as the closed position for every button and collects the buttons enabled by the need
 * flags. OnSettingClick alternates between ShowSetting and HideSetting. allowClick rejects further
 * clicks until a tween completion calls SetAllowClick. The sound and music buttons swap their
 * first child's Image sprite to match the mute state reported by SoundManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour
{
	[SerializeField] RectTransform soundButton;
	[SerializeField] RectTransform musicButton;
	[SerializeField] RectTransform homeButton;
	[SerializeField] RectTransform creditsButton;
	[SerializeField] GameObject blackBg;

	[SerializeField] Sprite soundOnSprite;
	[SerializeField] Sprite soundOffSprite;
	[SerializeField] Sprite musicOnSprite;
	[SerializeField] Sprite musicOffSprite;

	[SerializeField] bool needSoundButton;
	[SerializeField] bool needMusicButton;
	[SerializeField] bool needHomeButton = false;
	[SerializeField] bool needCreditsButton = false;

	bool settingOpened = false;
	float firstY;
	List<RectTransform> buttonList = new List<RectTransform>();
	bool allowClick = true;

	void Start()
	{
		// Every collected button returns to this y on hide, so all of them are expected to start
		// at the sound button's height.
		firstY = soundButton.anchoredPosition.y;

		// Add
		if (needSoundButton)
		{
			buttonList.Add(soundButton);
		}
		if(needMusicButton){
			buttonList.Add(musicButton);
		}
		if(needHomeButton){
			buttonList.Add(homeButton);
		}
		if(needCreditsButton){
			buttonList.Add(creditsButton);
		}

		// The icons are refreshed only after the list is built, so the initial sprites reflect the
		// saved mute state.
		CheckSoundState();
		CheckMusicState();

	}

	public void OnSettingClick()
	{
		if (!allowClick)
		{
			return;
		}

		// Set before the tweens start; it is restored only from a tween's completion callback.
		allowClick = false;

		if (settingOpened)
		{
			HideSetting();
		}
		else
		{
			ShowSetting();
		}

		SoundManager.PlayButtonClick();
		SoundManager.PlaySFXDelay(SoundManager.instance.swhoop, 0.1f, 0.2f);

	}

	void ShowSetting()
	{
		settingOpened = true;
		blackBg.SetActive(true);

		float gap = 105;
		// Buttons stack downward 105 units apart: with firstY = 0, three buttons end at -105, -210
		// and -315.
		float topPos = firstY - gap;

		for(int i = 0; i < buttonList.Count; i++){
			// Each tween has the same completion callback, so clicks are allowed again once the
			// first tween finishes.
			LeanTween.moveY(buttonList[i], topPos, 0.3f).setEaseOutBack().setOnComplete(SetAllowClick);
			topPos -= gap;
		}

	}

	void SetAllowClick()
	{
		allowClick = true;
	}
	void HideSetting()
	{
		settingOpened = false;
		blackBg.SetActive(false);

		for (int i = 0; i < buttonList.Count; i++)
		{
			// All buttons go back to the same y, stacking again at the closed position.
			LeanTween.moveY(buttonList[i], firstY, 0.3f).setOnComplete(SetAllowClick).setEaseInBack();
		}

	}

	public void ClickHome()
	{
		SoundManager.PlayButtonClick();
		Scenes.Goto("MainMenu");
	}

	public void ClickSound()
	{
		SoundManager.instance.SetMuteSFX();
		// The icon is re-read from SoundManager after toggling instead of being flipped locally,
		// so it follows the resulting state.
		CheckSoundState();
	}

	public void ClickMusic()
	{
		SoundManager.instance.SetMuteMusic();
		CheckMusicState();
	}

	void CheckSoundState()
	{
		// Without a SoundManager instance, the icon keeps whatever sprite the scene set.
		if (SoundManager.instance == null)
		{
			return;
		}

		if (!SoundManager.instance.GetMutedSFX())
		{
			soundButton.GetChild(0).GetComponent<Image>().sprite = soundOnSprite;
		}
		else
		{
			soundButton.GetChild(0).GetComponent<Image>().sprite = soundOffSprite;
		}
	}

	void CheckMusicState()
	{
		if (SoundManager.instance == null)
		{
			return;
		}

		if (!SoundManager.instance.GetMutedMusic())
		{
			musicButton.GetChild(0).GetComponent<Image>().sprite = musicOnSprite;
		}
		else
		{
			musicButton.GetChild(0).GetComponent<Image>().sprite = musicOffSprite;
		}
	}

	public void ClickCredits()
	{
		SoundManager.PlayButtonClick();
		Instantiate(Resources.Load<GameObject>("Prefabs/Credits"));
	}

}
