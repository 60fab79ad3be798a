/*
 * Chases the object named Square one unit every 10 unpaused frames, along the axis with the larger
 * gap; the player's GUI sets paused.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enemy : MonoBehaviour {

	public GameObject c;
    public int count;
    public bool paused;
    public enemy(){
	}
	

	// Use this for initialization
	public virtual void Start () {
        count = 0;
        paused = false;
    }

	// Update is called once per frame
	public virtual void Update () {
		if(!paused){
			count++;
			if(count == 10){
				int x_dir = 1;
				int y_dir = 1;
				float x_player = GameObject.Find("Square").transform.position.x;
				float y_player = GameObject.Find("Square").transform.position.y;
				if(transform.position.x > x_player) x_dir = -1;
				if(transform.position.y > y_player) y_dir = -1;
				// Equal gaps move along y. For example, with the player 1 right and 4 down, y_dir
				// is -1 and 1 < 4, so the step is one unit down.
				if(Mathf.Abs(x_player-transform.position.x) > Mathf.Abs(y_player- transform.position.y)){
					// chase square along x-axis
					Vector3 newPos = transform.position;
					newPos.x = newPos.x + x_dir;
					transform.position = newPos;
				} else {
					// chase square along y-axis
					Vector3 newPos = transform.position;
					newPos.y = newPos.y + y_dir;
					transform.position = newPos;	
				}
				count = 0;
			}
		}
	}

	/// <summary>
	/// Only waits; nothing runs after the five seconds.
	/// </summary>
	public virtual IEnumerator wait(){
			// wait five seconds
			yield return new WaitForSeconds (5);
	}

	public virtual void OnCollisonEnter2D(Collision2D hit){
	}


}
