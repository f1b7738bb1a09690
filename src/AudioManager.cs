/*
 * Keeps one audio object alive across scenes: the first instance survives scene loads, and later
 * copies destroy themselves. audioMan plays looping music, starting with the menu track, and
 * audioMan1 is the source muted by the sound toggle. MusicAndSound flips either mute and swaps the
 * main menu's button sprite, using index 1 for muted and 0 for unmuted.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public AudioSource audioMan;
	public AudioSource audioMan1;
	public AudioClip menuBg;
	public AudioClip[] gameBg;
	public AudioClip[] audioEff;
	public static AudioManager audioManager;
	/// <summary>
	/// Static, unlike isMusicMute, so other scripts can read the sound mute without holding the
	/// instance.
	/// </summary>
	public static bool isSoundMute =false;
	bool isMusicMute =false;
	
	void Awake()
	{
		if (audioManager == null)
		{
			//tell Unity not to destory this object when loading a new scene!
			DontDestroyOnLoad(gameObject);
			
			audioManager = this; 
		}
		else if (audioManager != this)
		{ 
			Destroy(gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
		audioMan.clip = menuBg;
		audioMan.loop=true;
		audioMan.Play();
	}
	
	//0=music	1=sound
	public void MusicAndSound(int type)
	{
		//music
		if(type==0)
		{
			if(!isMusicMute)
			{
				isMusicMute=true;
				audioMan.mute=true;
				Menu1._mainmenu.musicBtn.sprite = Menu1._mainmenu.musicSpr[1];
			}
			else if(isMusicMute)
			{
				isMusicMute=false;
				audioMan.mute=false;
				Menu1._mainmenu.musicBtn.sprite = Menu1._mainmenu.musicSpr[0];
				// Unmuting restarts the menu track from its start, whatever clip was playing
				// before.
				audioMan.clip = menuBg;
				audioMan.loop=true;
				audioMan.Play();
			}
		}
		//sound
		else if(type==1)
		{
			if(!isSoundMute)
			{
				isSoundMute=true;
				audioMan1.mute=true;
				Menu1._mainmenu.soundBtn.sprite = Menu1._mainmenu.soundSpr[1];
			}
			else if(isSoundMute)
			{
				isSoundMute=false;
				audioMan1.mute=false;
				Menu1._mainmenu.soundBtn.sprite = Menu1._mainmenu.soundSpr[0];
			}
		}
	}
}
