/*
 * Each time its object is enabled, bounces the win image from its current scale to full size over
 * one second with iTween. When the tween ends, iTween calls Complete, which freezes game time and
 * shows UIManager's other object.
 */
using UnityEngine;

public class YouWinImage : MonoBehaviour {

    #region Unity Methods
    private void Awake()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 0f), "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "oncompletetarget",
        gameObject, "oncomplete", "Complete"));
    }

    private void OnEnable()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 0f), "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "oncompletetarget",
       gameObject, "oncomplete", "Complete"));
    }

    private void OnDisable()
    {
        // Resetting the scale to zero makes the next enable grow from nothing.
        transform.localScale = Vector3.zero;
    }

    #endregion

    #region Methods

    private void Complete () {
        Time.timeScale = 0;
        UIManager._uiManager.other.SetActive(true);
    }
    #endregion
}
