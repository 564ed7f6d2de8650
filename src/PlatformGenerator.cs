/*
 * Spawns platform copies along the bottom edge of the first camera's view at a random x. Each
 * copy's x scale grows by a random 0.3 to 0.6 times the half view width. After each spawn the next
 * wait is drawn from the stored difficulty, and the wait shrinks as the level runs until it
 * reaches zero.
 */
using UnityEngine;

public class PlatformGenerator : MonoBehaviour {
	
	private const float PLAT_GEN_FREQUENCY = 35;
	private const float GEN_0_TIME = 600;
	
	private float PLAT_MIN_SIZE;
	private float PLAT_MAX_SIZE;

	private double last_gen_time;
	private double random_gen_time;
	private float cameraSize;
	private float cameraAspect;
	
	public GameObject plat;
	
	void Start () {
        cameraAspect = Camera.allCameras[0].aspect;
        cameraSize = Camera.allCameras[0].orthographicSize;
        PLAT_MIN_SIZE = 0.3f * cameraAspect * cameraSize;
        PLAT_MAX_SIZE = 0.6f * cameraAspect * cameraSize;
        random_gen_time = getRandomGenTime();
	}
	
	void Update () {
		if(random_gen_time + last_gen_time <= Time.time) {
			var x = Random.value * cameraAspect * cameraSize * 2 - cameraAspect * cameraSize;
			var newPlat = (GameObject) Instantiate(plat, new Vector3(x, -1 * cameraSize, 0), Quaternion.identity);
			var scaleMag = Random.value * (PLAT_MAX_SIZE - PLAT_MIN_SIZE) + PLAT_MIN_SIZE;
			newPlat.transform.localScale += new Vector3(scaleMag, 0, 0);
			last_gen_time = Time.time;
        	random_gen_time = getRandomGenTime();
 		}
 	}
	
	private double getRandomGenTime() { 
		var difficulty = PlayerPrefs.GetFloat("Difficulty");
		// At difficulty 0.5 the wait lies between 0.25 and 1.75 seconds, and after 300 seconds in
		// the level the modifier halves it.
		var scaledFrequency = Random.value * (2.5f - difficulty * 2) + 0.25;
		var generationModifier = 1 - Time.timeSinceLevelLoad / GEN_0_TIME;
		return Mathf.Max(0, (float)scaledFrequency * generationModifier); 
	}
}
