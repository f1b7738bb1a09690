/*
 * Scales this object from the camera's orthographic size: size 5 at 1920×1080 gives (15, 8.4375,
 * 0).
 */
using UnityEngine;

public class ScaleBackGround : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        float height = Camera.main.orthographicSize * 3;
        float width = height * Screen.height / Screen.width;
        this.transform.localScale = new Vector3(height, width, 0);
    }

}
