/*
 * Toggles a settings button between two animation states and shows or hides its option panel to
 * match the toggle flag.
 */
using UnityEngine;

public class GameSetting : MonoBehaviour {

    Animator _anim;
    public bool showSetiing;

    public GameObject setiingOption;

	void Start () {
        // ShowSetting called before Start would find this Animator still null.
        _anim = GetComponent<Animator>();
	}
	
	void Update () {
	
	}

    public void ShowSetting()
    {
        if (!showSetiing)
        {
            showSetiing = true;
            _anim.Play("SettingBtn");
        }
        else if(showSetiing)
        {
            showSetiing = false;
            _anim.Play("Setting1Btn");
        }
    }

    public void ShowSettingOption()
    {
        if(showSetiing)
        {
            // The panel follows the flag's current value, so its state depends on whether
            // ShowSetting ran first.
            setiingOption.SetActive(true);
        }
        else if(!showSetiing)
        {
            setiingOption.SetActive(false);
        }
    }
}
