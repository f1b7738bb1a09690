/*
 * Makes the camera trail a target, keeping the offset it had at start and easing toward it on a
 * repeating timer instead of Update.
 */
using UnityEngine;

public class Camerafollow : MonoBehaviour {

    public Transform target;
    private Vector3 offset;
    private Vector3 targetCamPos;
    public float smoothing = 5f;

    // Use this for initialization
    void Start () {
        offset = transform.position - target.position;

        InvokeRepeating("UpdateFlow",0f,0.001f);
	}

    void UpdateFlow()
    {
        targetCamPos = target.position + offset;
        // With smoothing 5 and a deltaTime of 0.02, the factor is 0.1, so each call closes a tenth
        // of the remaining gap.
        transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.deltaTime);
    }
}
