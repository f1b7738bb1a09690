/*
 * Scrolls this renderer's main texture sideways once the run has started.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollBG : MonoBehaviour
{
    public float speed;
    private Renderer MyRenderer;

    // Use this for initialization
    void Start ()
    {
        MyRenderer = GetComponent<Renderer>();
    }
	
	// Update is called once per frame
	void Update ()
    {
		if(PlayerController.start == true)
        {
            GameManager._gameManager.scrollBGSpeed = -0.05f;
        // The speed is forced to -0.05, so at Time.time 10 the raw -0.5 wraps to an offset of 0.5.
        float offset = Mathf.Repeat(Time.time * GameManager._gameManager.scrollBGSpeed, 1);
        Vector2 offsetVector = new Vector2(offset, 0f);
        MyRenderer.sharedMaterial.SetTextureOffset("_MainTex", offsetVector);
        }
	}
}
