/*
 * Keeps a global music and effects switch. A persisted mute flag decides at start whether to play
 * the remembered menu or game track, and soundsOnOff flips that flag, the listener volume and the
 * on/off icons together. Other scripts reach it through sharedInstance, which is set in Awake, to
 * switch tracks or play the correct and wrong swipe effects.
 */
using UnityEngine;

public class MusicManagers : MonoBehaviour {

	private const string strSoundName 	= "Sounds";
	private const string strPlayingSound = "SoundPlay";

	public AudioSource MenuSound, GameSound,CorrectFlick, WrongFlick;

	private bool isSoundOn 	=	false;
	/// <summary>
	/// 0 means sound on and 1 means muted; it is stored under the Sounds preference, which defaults
	/// to 0, so a first run starts with sound.
	/// </summary>
	private int soundValue;

	public GameObject SoundOn, SoundOff;
	public UISprite spSound;

	public static MusicManagers sharedInstance = null;
	// Use this for initialization
	void Awake()
	{
		sharedInstance = this;
	}

	void Start () {

		soundValue	=	PlayerPrefs.GetInt(strSoundName,0);
		startPlayingSound();
	}

	void startPlayingSound()
	{
		if(soundValue	==	0)
		{
			AudioListener.volume	=	1;
			string GameType	=	PlayerPrefs.GetString(strPlayingSound);

			if(GameType	==	"Game")
				startGamePlaySound();
			else
				startMenuSound();

			spSound.spriteName = "SoundOn";
			SoundOn.SetActive(true);
			SoundOff.SetActive(false);
		}
		else
		{
			spSound.spriteName = "SoundOff";
			SoundOn.SetActive(false);
			SoundOff.SetActive(true);
		}
	}

	public void startGamePlaySound()
	{
		// Saving the track name lets startPlayingSound and soundsOnOff resume the same music after
		// a restart or unmute.
		PlayerPrefs.SetString(strPlayingSound,"Game");
		MenuSound.Stop();
		GameSound.Play();
	}

	public void startMenuSound()
	{
		PlayerPrefs.SetString(strPlayingSound,"Menu");
		GameSound.Stop();
		MenuSound.Play();
	}

	public void soundsOnOff()
	{
		if(soundValue	==	0)
		{
			AudioListener.volume	= 0;
			PlayerPrefs.SetInt(strSoundName,1);
			soundValue	=	1;
			spSound.spriteName = "SoundOff";
			SoundOn.SetActive(false);
			SoundOff.SetActive(true);
		}
		else
		{
			AudioListener.volume	=	1;
			PlayerPrefs.SetInt(strSoundName,0);
			soundValue	=	0;
			string GameType	=	PlayerPrefs.GetString(strPlayingSound);
			spSound.spriteName = "SoundOn";
			SoundOn.SetActive(true);
			SoundOff.SetActive(false);

			if(GameType	==	"Game")
				startGamePlaySound();
			else
				startMenuSound();
		}
	}

	public void playSoundEffects(SoundEffects effect)
	{

		// Effects are skipped outright while muted rather than relying on the zero listener
		// volume.
		if(soundValue	==	1)
			return;
		switch (effect) {

		case SoundEffects.correctSound:    CorrectFlick.Play();
			break;

		case SoundEffects.WrongSound:    WrongFlick.Play();
			break;

		}
	}
}
