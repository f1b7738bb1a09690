/*
 * Ready restarts game time, turns off GameManager's animator and hides the ready and go texts if
 * they are showing.
 */
using UnityEngine;

public class StartGameAnim : MonoBehaviour {

    //Text ready and text go!
    public GameObject ready;
    public GameObject go;

    #region Methods
    public void Ready()
    {
        //resume the game

        Time.timeScale = 1;

        GameManager._gameManager.anim.enabled = false;
        if (ready.activeInHierarchy)
        {
            ready.SetActive(false);
        }
        if (go.activeInHierarchy)
        {
            go.SetActive(false);
        }
    }
    #endregion
}
