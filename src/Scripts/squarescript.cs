using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using UnityScript.Lang;

/// <summary>
/// Player square. Moves a quarter unit per key press and records each turning point in the trail.
/// It also counts coins taken by the player and by enemies, and draws the start, win and lose
/// prompts.
/// </summary>
[System.Serializable]
public class squarescript : MonoBehaviour {

    public GameObject square;                           // the square the player is controlling
    public string lastKey;                                // previous button that was hit
    public string currKey;                                 // player latest hit
    public int count;
    public tilescript ts;
    public float startX ;                               // x coordinate of the starting location
    public float startY ;                               // y coordinate of the starting location
    
    // boundaries of the playable area:
    public float rightWall ;
    public float leftWall ;
    public float upWall ;
    public float downWall ;


    public UnityScript.Lang.Array array ;                                // array used to keep track of the trail

    public GameObject[,] cells;

    public int columns =16 ;
    public int rows = 10;

    public int coinCount;

    public string countMoney;
    public int enemyCoins ;
    
    public Text gui_money;                           //  the text box you can see

    public int coinGoal;                            //  the coins needed to win
    public int coinTotal;                            //  the total coins available
    

    public GUIStyle style;                              
    public GUIStyle style2;

    public bool win;
    public bool lose;

    public int level;
    [NonSerialized]
    public static string[] levArr;
    public string scene;
    public bool started ;

    public RaycastHit2D raysResults ;
    public Vector2 rayVector ;
    
    private Collider2D myCollider2D ;
    
    public Vector2 pos ;
    public LayerMask mask ;

    public GameObject enemyObj;
    public enemy enemyScript;


    public GameObject collectObj;
    public collector collectScript;
    
 
    /// <summary>
    /// The trail list exists from construction, so Update can push into it on the first move.
    /// </summary>
    public squarescript(){
        array = new UnityScript.Lang.Array();
        columns = 16;
        rows = 10;
	}


	// Use this for initialization
	public virtual void Start () {
        
		started = false ;

		// The index in this list is the level number. OnGUI uses level + 1 to pick the next scene,
		// so the order must match the scene order.
		levArr = new String[] {"level1", "level2", "level3", "level4", "level5", "level6", "level7"};
        
        currKey = "start";

         count = 0;
         cells = new GameObject[columns,rows];
        win=false;
        lose=false;


        scene = SceneManager.GetActiveScene().name;

        // If the scene name is not listed here, level keeps whatever value it already had.
        if(scene == "level1") level = 0;
        if(scene == "level2") level = 1;
        if(scene == "level3") level = 2;
        if(scene == "level4") level = 3;
        if(scene == "level5") level = 4;
        if(scene == "level6") level = 5;
        if(scene == "level7") level = 6;


        coinCount = 0;
        print(LayerMask.LayerToName(8));
        
        myCollider2D = GetComponent<Collider2D>();
        
        // OnGUI reads both scripts on win and lose, so enemyObj and collectObj must be set in
        // every level scene.
        enemyScript = (enemy) enemyObj.GetComponent(typeof(enemy));			// get enemy characters
    	collectScript = (collector) collectObj.GetComponent(typeof(collector));// get collector enemy scripts

        // A LayerMask is a bit field, so 8 (1 << 3) selects layer 3. That is the layer tilescript
        // puts its tiles on.
        mask = 8 ;

	}
	
	// Update is called once per frame
	public virtual void Update () {
        if(started){

			Vector3 pos = this.transform.position;
			
			rayVector.x = 1;
            rayVector.y= 0;
			
			this.pos.x = this.transform.position.x;
			this.pos.y= this.transform.position.y;
		
			// Casts 0.1 units to the right against masked layers with z between -1 and 1. The hit
			// is only logged.
			raysResults = Physics2D.Raycast(this.pos, rayVector, 0.1f, mask, -1, 1);
           
            print(mask);

			if(raysResults.collider != null) {
				print(raysResults.point);
			}
			


            // GET INPUT KEY(S) FROM USER
            //prevent square from moving too fast
            count++;
            // count rises every frame and resets only after a move, so the square moves at most
            // every second frame. After idle frames the next press moves at once.
            if(count >= 2)
            {
                // which keys are pressed?
                if (Input.GetKey("up"))
                {
                    //variable keep track of previous key presses to extend line
                     lastKey = "up";
                     // pos is the local copy of the position, not the pos field. Each press moves
                     // 0.25 units.
                     pos.y = pos.y + 0.25f;
                     count = 0;
                }
                else if (Input.GetKey("down")){
                     lastKey = "down";
                     pos.y = pos.y - 0.25f;
                     count = 0;
                     }
                else if(Input.GetKey("left"))
                {
                     lastKey = "left";
                     pos.x = pos.x - 0.25f;
                     count = 0;
                }
                else if(Input.GetKey("right"))
                {
                     lastKey = "right";
                     pos.x = pos.x + 0.25f;
                     count = 0;
                }

                // CHECK BOUNDARY
                if(pos.x < leftWall) pos.x = pos.x + 0.25f;
                if(pos.x > rightWall) pos.x = pos.x - 0.25f;
                if(pos.y > upWall) pos.y = pos.y - 0.25f;
                if(pos.y < downWall) pos.y = pos.y + 0.25f;


                // A trail point is added only when the direction changes, and it is the new,
                // clamped position.
                if(lastKey != currKey){
                     array.Push(pos);

                }
                currKey = lastKey;
        		transform.position = pos;
	        }
        }
	}

     // Function detects there's a collision with the square. If your square hit an enemy, it is sent back to its starting location.

    public virtual void OnCollisionEnter2D( Collision2D coll ) {
		// Returns to (startX, startY) and keeps the current z.
		if(coll.gameObject.tag == "enemy"){
			print("hit enemy");
                     // player returns to the starting location
                     Vector3 newPos = transform.position;
                     newPos.x = startX;
			         newPos.y = startY;
			         transform.position = newPos;
		}

	}


	// gets called by the coin. Updates the money you are carrying
	public virtual void AddMoney(int amount){
        // Zero only resets countMoney. Any other amount counts as exactly one coin.
        if(amount == 0) countMoney = "Coins: 0";
		else
		{
			coinCount = coinCount + 1;
            
			gui_money.text = "Coins: " + coinCount.ToString();

                // Win is checked first. Lose means the coins not taken by enemies can no longer
                // reach the goal, e.g. total 10, goal 7, enemy 4 gives 6 < 7.
                if(coinCount >= coinGoal) win = true;               // If you've earned enough the reach the goal, winnn!
				else if(coinTotal - enemyCoins < coinGoal) lose = true;

		}
	}

	// gets called when the enemy is stealing coins - just in case you yoinked them all already
	public virtual void AddEnemyMoney( int  amount){
        
            // amount is ignored; each call is one coin.
            enemyCoins = enemyCoins + 1;
			
			if(coinTotal - enemyCoins < coinGoal) lose = true;
		
	}



	// FUNCTION TO LOAD GUI AND MANAGE THE GUI

	public virtual void OnGUI(){
		// Both sides are 400, so the group is a 400 square centred on screen. At 1920x1080 it
		// starts at (760, 340).
		int h = 400;								// group height
		int w = 400;								// group width
		float winX = Screen.width / 2;						// set up half the width of the screen
		float winY = Screen.height/ 2;						// set up half the height of the screen
		int sh = h / 2;								// keeps everything centered
		int sw = w / 2;								// keeps everything centered
		GUI.BeginGroup (new Rect (winX - sh, winY-sw, h, w));
		int text_width = 400;							// button width
		int text_height= 160;							// button height
		string text = null;
        GUI.skin.button = style;

		// Update does nothing until started is set. From level 1 on, enemies stay paused until the
		// prompt is clicked.
		if(level == 0 && !started){					//start prompt for level 1
			if(GUI.Button(new Rect (sw - text_width/2, sh-text_height/2, text_width,text_height), "Use the arrow keys to collect all the coins.\n (Click to begin)")){
				started = true;
			}
		}


		if(level == 1 && !started){
			enemyScript.paused = true;
			if(GUI.Button(new Rect (sw - text_width/2, sh-text_height/2, text_width,text_height), "The red square is trying to chase you! If you get hit, you'll be sent back to base\n (Click to begin)")){
				started = true;
				enemyScript.paused = false;
			}
		}

		// Covers every level from 2 upward, so later levels get this prompt too.
		if(level >= 2 && !started){
			collectScript.paused = true;
			enemyScript.paused = true;
			if(GUI.Button(new Rect (sw - text_width/2, sh-text_height/2, text_width,text_height), "The brown square wants your coins. Beware!\n (Click to begin)")){
				started = true;
				collectScript.paused = false;
				enemyScript.paused = false;

			}
		}

		// The win and lose blocks are independent, so both are drawn if both flags are set.
		if(win){

			text = "You win! Click here to proceed to the next level :D";
			GUI.skin.button = style;
			collectScript.paused = true;
			enemyScript.paused = true;
			// With 7 levels, level 6 gives 7, which is not below 7, so "credits" loads. Level 2
			// gives "level4".
			String nextLevel = level + 1 < levArr.Length ? levArr[level + 1] : "credits";   // after the last level, the credits
			if(GUI.Button(new Rect (sw - text_width/2, sh-text_height/2, text_width,text_height),text)){
				SceneManager.LoadScene(nextLevel);
			}
			GUI.skin.button = style2;
			// Empty label drawn with style2, 80 wide, at (160, 307) in the group: 200 - 13 + 120,
			// since 40/3 is 13 in integer division.
			if(GUI.Button(new Rect (sw - 40, sh-40/3+120,80,80),string.Empty)){
				SceneManager.LoadScene("title");
            }
		}

		if(lose){

			enemyScript.paused = true;
			collectScript.paused = true;
			text = "You lose :( Click to try again.";
			GUI.skin.button = style;
			if(GUI.Button(new Rect (sw - text_width/2, sh-text_height/2, text_width,text_height),text)){
				// Reloading the scene runs Start again and resets all counters and flags.
				SceneManager.LoadScene(scene);
			}
		}



		GUI.EndGroup ();
	}
}
