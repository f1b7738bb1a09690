/*
 * Collectible whose DestroyCup stops its animator and deactivates it, which needs Start to have
 * run first.
 */
using UnityEngine;

public class Cup : MonoBehaviour {

    [HideInInspector()]public Animator _anim;

    void Start()
    {
        _anim = GetComponent<Animator>();
    }

    public void DestroyCup()
    {
        _anim.enabled = false;
        this.gameObject.SetActive(false);
    }
}
