/*
 * Singleton holding persistent user settings. Init reads the sound flag (default on) and the
 * puzzle language from PlayerPrefs. Each property setter writes the new value straight back under
 * the same key.
 */
using UnityEngine;

public class UserSettingModel : Singleton<UserSettingModel>
{
	private bool             _soundOn;
	private PuzzleLanguage   _currentPuzzleLanguage;

	public bool SoundOn
	{
		get{ return _soundOn; }
		set
		{ 
			_soundOn = value;
			PlayerPrefsPlus.SetBool("sound", _soundOn);
		}
		
	}

	public PuzzleLanguage CurrentPuzzleLanguage 
	{
		get{ return _currentPuzzleLanguage; }
		set 
		{ 
			_currentPuzzleLanguage = value; 
			PlayerPrefs.SetInt( "puzzle_language", (int)_currentPuzzleLanguage );
		}
	}
	

	
	protected override UserSettingModel Init()
	{
		_soundOn = PlayerPrefsPlus.GetBool("sound", true);
		_currentPuzzleLanguage = (PuzzleLanguage)PlayerPrefs.GetInt( "puzzle_language", Constants.DEFAULT_PUZZLE_LANGUAGE);
		return this;
	}

    internal void toggleSound()
    {
        // Goes through the SoundOn setter so the toggled value is saved as well.
        SoundOn = !_soundOn;

    }
}
