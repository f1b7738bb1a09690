/*
 * Collectible that moves toward the Player-tagged object at 10 units per second while
 * GameManager's magnet is active and its sprite is visible to a camera.
 */
using UnityEngine;

public class Carrot : MonoBehaviour {

    public Animator _anim;
    public Transform _target;

    SpriteRenderer _spr;

    void Awake()
    {
        _target = GameObject.FindGameObjectWithTag("Player").transform;
        _spr = GetComponent<SpriteRenderer>();
        _anim.enabled = false;
    }

    void Update()
    {
        if (GameManager._gameManager.useMagnet && _spr.isVisible)
        {
            transform.position = Vector3.MoveTowards(transform.position, _target.position, 10 * Time.deltaTime);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
