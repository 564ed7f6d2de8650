/*
 * Moves the platform upward at a fixed speed each frame. It destroys the platform once none of its
 * child renderers is visible to any camera.
 */
using UnityEngine;

public class Platform : MonoBehaviour {
    public const int MOVE_SPEED = 6;
	
	private Renderer[] renderers;

	void Start () {
        renderers = GetComponentsInChildren<Renderer>();
	}
	
	void Update () {
        transform.position += Vector3.up * MOVE_SPEED * Time.deltaTime;

		//Destroy if not visible
        var invisible = true;
		foreach(Renderer r in renderers)
		{
			if(r.isVisible)
			{
				invisible = false;
			}
		}

        if (invisible) {
            Destroy(gameObject);
        }
	}
}
