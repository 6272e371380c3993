/*
 * Settings dialog for choosing the puzzle language, toggling sound, opening the store rating page
 * and sending feedback mail. Start routes all seven buttons to onBtnClick, which tells them apart
 * by GameObject name. Show marks the current language and sound state, then scales the dialog in
 * through DialogAnimationTool, and Hide scales it out. A language pick writes the user setting and
 * re-initialises GameModel with it. A sound toggle saves the new value under "Sound".
 */
using UnityEngine;
using System.Collections.Generic;

public class UISettingDialog : MonoBehaviour {
    /// <summary>
    /// Item whose "select" marker is shown; it stays null until showLanguageSetting first runs.
    /// </summary>
    private GameObject selectedLanguage = null;

    public GameObject Close;
    public GameObject LanguageUK;
    public GameObject LanguageFrance;
    public GameObject LanguageKorean;
    public GameObject SoundItem;
    public GameObject SoundImage;

    public GameObject RatingApp;
    public GameObject FeedBack;
    public GameObject DialogContent;

	//声音
	int soundnum;

    void Start()
    {
        EventTriggerListener.Get(Close).onClick = onBtnClick;
        EventTriggerListener.Get(LanguageUK).onClick = onBtnClick;
        EventTriggerListener.Get(LanguageFrance).onClick = onBtnClick;
        EventTriggerListener.Get(LanguageKorean).onClick = onBtnClick;
        EventTriggerListener.Get(SoundItem).onClick = onBtnClick;
        EventTriggerListener.Get(RatingApp).onClick = onBtnClick;
        EventTriggerListener.Get(FeedBack).onClick = onBtnClick;
    }

    public void Show()
    {
        GameObject languageItem;

        // Any language not listed falls back to the English item.
        switch (Singleton<UserSettingModel>.Instance.CurrentPuzzleLanguage)
        {
            case PuzzleLanguage.French:
                languageItem = LanguageFrance;
                break;
            case PuzzleLanguage.Korean:
                languageItem = LanguageKorean;
                break;
            case PuzzleLanguage.English:
            default:
                languageItem = LanguageUK;
                break;
        }

        // 显示已选择的语言标志
        showLanguageSetting(Singleton<UserSettingModel>.Instance.CurrentPuzzleLanguage, languageItem);
        DialogAnimationTool.Show(transform);

		//Sound
		soundnum = PlayerPrefs.GetInt("Sound");
		if (soundnum == 1) {
			SoundImage.SetActive (true);
		} else {		
			SoundImage.SetActive (false);	
		}
    }

    public void Hide()
    {
        DialogAnimationTool.Hide(transform);
    }
        

    private void onBtnClick(GameObject go)
    {
        PlaySound.Psound.playsound (0);
		// Buttons are matched by name, so the seven objects need distinct names. If two shared a
		// name, the earlier branch would always win.
		if (go.name.Equals(Close.name))
        {
            Hide();
        }
        else if(go.name.Equals(LanguageUK.name))
        {
            setLastLanguageItem(PuzzleLanguage.English, LanguageUK);
        }
        else if (go.name.Equals(LanguageFrance.name))
        {
            setLastLanguageItem(PuzzleLanguage.French, LanguageFrance);
        }
        else if (go.name.Equals(LanguageKorean.name))
        {
            setLastLanguageItem(PuzzleLanguage.Korean, LanguageKorean);
        }
        else if (go.name.Equals(SoundItem.name))
        {
			sound ();
        }
        else if (go.name.Equals(RatingApp.name))
        {
			TORVONO.FlurryAnalytics.Instance.LogEvent("[RT-2]wSetting-Normal");
            CommonUtil.RateApp(Constants.ANDROID_APP_ID, Constants.IOS_APP_ID);
        }
        else if (go.name.Equals(FeedBack.name))
        {
            CommonUtil.EmailTo(Constants.USER_FEEDBACK_EMAIL, "WordSearch Support", "Edit My Suggestion");
        }
    }

	private void sound()
	{
		PlaySound.Psound.playsound (0);
		// Flips between 1 and 0. The new value is logged, shown by SoundImage and saved, in that
		// order.
		if (soundnum == 1) {
			soundnum = 0;
		} else {		
			soundnum = 1;
		}
		Dictionary<string, string> optionalParameters = new Dictionary<string, string>();
		optionalParameters.Add("type", soundnum.ToString());
		TORVONO.FlurryAnalytics.Instance.LogEventWithParameters("[Sound]btn", optionalParameters);

		if (soundnum == 1) {
			SoundImage.SetActive (true);
		} else {		
			SoundImage.SetActive (false);
		}
		PlayerPrefs.SetInt ("Sound", soundnum);

	}

    /// <summary>
    /// Moves the marker and writes the setting before GameModel.Init reloads game data for the new
    /// language.
    /// </summary>
    private void setLastLanguageItem(PuzzleLanguage language, GameObject item)
    {
        // 显示已选择的语言标志
        showLanguageSetting(language, item);
        Singleton<UserSettingModel>.Instance.CurrentPuzzleLanguage = language;
        Singleton<GameModel>.Instance.Init(language);
    }
    /// <summary>
    /// 显示游戏时, 选择的语言
    /// </summary>
    /// <param name="language">Language.</param>
    /// <param name="item">Item.</param>
    private void showLanguageSetting(PuzzleLanguage language, GameObject item)
    {
        // Hides the previous item's marker, so only one language ever shows as selected.
        if(selectedLanguage != null)
        {
            // 去除已有的语言标志
            selectedLanguage.transform.Find("select").gameObject.SetActive(false);
        }

        selectedLanguage = item;
        // 选择的语言打上标志
        item.transform.Find("select").gameObject.SetActive(true);
    }
}
