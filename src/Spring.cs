/*
 * Swaps a spring from its animation to the static sprite held by GameManager once PushComplete is
 * called.
 */
using UnityEngine;

public class Spring : MonoBehaviour {

    //animator for idle and Pop animation
    private Animator anim;
    //sprite renderer
    private SpriteRenderer spr;
    

    #region Unity methos

    private void Start () {
        anim = GetComponent<Animator>();
        spr = GetComponent<SpriteRenderer>();
    }
	
	#endregion

    #region Methods

    public void PushComplete () {
        // The Animator is switched off first so it stops driving the renderer.
        anim.enabled = false;
        spr.sprite = GameManager._gameManager.springs;
    }

    #endregion
}
