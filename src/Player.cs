/*
 * Runs the player: it gives itself and its ghost children the selected character's sprite and
 * keeps time frozen until the first key or touch. Each frame it steers sideways, applies gravity
 * and jumps, and wraps across the side edges. Leaving the view vertically or hitting a Map-tagged
 * object freezes time and sends the score to the restart dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
	private const float DEAD_BAND = 0.1F;	
	
	private const float DIFFICULTY_MULTIPLIER = 11f;
	private const float MINIMUM_DIFFICULTY_SCORE = 0.1f;
	private const int SCORE_PER_SECOND = 20;
	private float FALL_SPEED = 60f;
	
	private float PLAYER_SIZE;
	private float X_MOVE_SPEED;
	
	public Text tapToContinue;
	public Image instructions;
	public GameObject restartDialog;
	private bool initialPause = true;
	private string mapTag = "Map";
	private Texture2D character;
	public int score;
	private float ghostOffset;
	private AudioSource jump;
	public Text scoreDisplay;
	private float startTime;
	private float cameraSize;
	private float cameraAspect;
	private float yvel;

	void Start () {
		character = (Texture2D) Resources.Load("Characters/" + PlayerPrefs.GetString("CurrentCharacter"));
		setCharacterTexture(GetComponent<SpriteRenderer>());
		GetComponent<SpriteRenderer>().enabled = false;
		Time.timeScale = 0;
        restartDialog.SetActive(false);

        cameraSize = Camera.allCameras[0].orthographicSize;
        cameraAspect = Camera.allCameras[0].aspect;
        // Speed and size follow the half view width: orthographic size 5 at aspect 0.6 gives 4.5
        // units per second and 0.21 of added scale.
        X_MOVE_SPEED = 1.5f * cameraSize * cameraAspect;
        PLAYER_SIZE = 0.07f * cameraSize * cameraAspect;

        transform.localScale += new Vector3(PLAYER_SIZE, PLAYER_SIZE, 1);

		jump = GetComponent<AudioSource>();
		jump.pitch = 3;
		jump.dopplerLevel = 0;
		
        scoreDisplay.text = string.Empty;
        updateText();
        
		positionGhosts();
		startTime = Time.time;
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel("MenuScene");
        
        if(initialPause)
        {
	        if(Input.anyKey || Input.touchCount > 0)
	        {
	        	initialPause = false;
	        	tapToContinue.gameObject.SetActive(false);
        		instructions.gameObject.SetActive(false);
        		GetComponent<SpriteRenderer>().enabled = true;
		    	Time.timeScale = 1;
	        }
	    }
	    
	    updateText();
		if(Time.timeScale == 0) return;
		
        //Movement (Keyboard and Accelerometer)
        float move = 0;
        // With an accelerometer, the arrow keys are ignored. Tilt is tripled, zeroed inside the
        // dead band, otherwise pulled 0.1 toward zero, then clamped, so a tilt of 0.2 gives half
        // speed.
        if(SystemInfo.supportsAccelerometer)
        {
        	float accelerometerData = Input.acceleration.x;
        	float maxAcceleration = 1;
        	move = accelerometerData * 3;
	        if(Mathf.Abs(accelerometerData) < DEAD_BAND) move = 0;
	        else if(accelerometerData > 0) move -= DEAD_BAND;
	        else move += DEAD_BAND;
	        move = Mathf.Clamp(move, -1, 1) * maxAcceleration;
	    } 
	    else if(Input.GetKey(KeyCode.LeftArrow)) move = -1;
        else if(Input.GetKey(KeyCode.RightArrow)) move = 1;
        transform.position += Vector3.right * X_MOVE_SPEED * Time.deltaTime * move; 
	    
        bool touching = false;
        // Only touches that began this frame count as a jump, so a held finger does not repeat it.
        foreach(Touch touch in Input.touches) {
        	if(touch.phase == TouchPhase.Began) touching = true;
        }
        
        
        // Gravity builds every frame, and a jump sets the vertical speed to 20 instead of adding
        // to it.
        yvel -= FALL_SPEED * Time.deltaTime;
 	    if(Input.GetKeyDown(KeyCode.UpArrow) || touching) {
			yvel = 20;
	    	jump.Play();
	    }
        transform.position += Vector3.up * Time.deltaTime * yvel;

        wrap();
        
        if(Mathf.Abs(transform.position.y) > cameraSize) restart();
	}
	
	void OnCollisionEnter2D (Collision2D coll) {
		if(coll.gameObject.tag == mapTag) {
			restart();
		}
	}
	
	private void restart() {
		Time.timeScale = 0;
		var dialog = (RestartDialog) restartDialog.GetComponent(typeof(RestartDialog));
		dialog.updateText(score);
		restartDialog.SetActive(true);
	}

	private void updateText() {
        // Score is scaled time since start times 20, times (difficulty plus 0.1), times 11. Ten
        // seconds at difficulty 0.5 gives about 1320, doubled for character 10.
        score = (int)((Time.time - startTime) * SCORE_PER_SECOND * 
					(MINIMUM_DIFFICULTY_SCORE + PlayerPrefs.GetFloat("Difficulty")) * 
					DIFFICULTY_MULTIPLIER);
		if(PlayerPrefs.GetString("CurrentCharacter") == "10") {
			score *= 2;
		}
		scoreDisplay.text = "Score: " + score + "m";
	}
	
	/// <summary>
	/// ghostOffset keeps the last child's value from positionGhosts. With two children it is minus
	/// the view width, so a player past the right edge moves one width left, and past the left edge
	/// one width right.
	/// </summary>
	private void wrap() {
        Vector3 pos = transform.position;
        if(Mathf.Abs(pos.x) > (cameraSize * cameraAspect)) {
        	float xPos = transform.position.x;
        	if(xPos > 0) transform.position += Vector3.right * ghostOffset;
        	else if(xPos < 0) transform.position += Vector3.left * ghostOffset;
        }
	}
	
	/// <summary>
	/// Every child sprite, and this one, gets the character texture. The children then shift one
	/// view width right and left in turn, to show the player beyond each edge.
	/// </summary>
	private void positionGhosts() {
	    foreach (SpriteRenderer rendererItem in GetComponentsInChildren<SpriteRenderer>()) {
			setCharacterTexture(rendererItem);
        }	
	    for(int i = 0; i < transform.childCount; i++) 
        {
        	Vector3 ghost = transform.GetChild(i).position;
        	ghostOffset = Mathf.Pow(-1, i) * cameraSize * cameraAspect * 2;
            ghost.x += ghostOffset;
            transform.GetChild(i).position = ghost;
        }   
	}
	
	/// <summary>
	/// Pixels per unit equal the texture width, so the sprite is one unit wide before scaling.
	/// </summary>
	private void setCharacterTexture(SpriteRenderer setThis) {
        setThis.sprite = Sprite.Create(character, 
        						 new Rect(0, 0, character.width, character.height), 
	                             new Vector2(0.5f, 0.5f), character.width); 
	}
}
