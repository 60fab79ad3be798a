/*
 * Moves its object one unit every 30 unpaused frames toward the nearest object tagged coin,
 * stepping along whichever axis has the larger gap.
 */
using UnityEngine;

[System.Serializable]
public class collector : MonoBehaviour {

	public GameObject enemy;
    public int count;
    public bool paused;
    public collector(){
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
			// Count resets after each step, so a move happens once per 30 frames while not paused.
			if(count == 30){
				int x_dir = 1;
				int y_dir = 1;
				GameObject[] gos = GameObject.FindGameObjectsWithTag("coin");
				GameObject closest = null;
				double minSqrDist = double.PositiveInfinity;
				for(int i=0; i < gos.Length; i++){
					// Squared distance ranks the candidates the same way as true distance, without
					// a square root.
					float sqrDist = (gos[i].transform.position.x - transform.position.x)*(gos[i].transform.position.x - transform.position.x) +  (gos[i].transform.position.y - transform.position.y)*(gos[i].transform.position.y - transform.position.y);
					if (sqrDist < minSqrDist) {
						minSqrDist = sqrDist;
						closest = gos[i];
					}
				}
					float x_coin = closest.transform.position.x;
					float y_coin = closest.transform.position.y;
					if(transform.position.x > x_coin) x_dir = -1;
					if(transform.position.y > y_coin) y_dir = -1;

				// Equal gaps move along y. For example, with a coin 3 left and 2 up, x_dir is -1
				// and 3 > 2, so the step is one unit left.
				if(Mathf.Abs(closest.transform.position.x-transform.position.x)> Mathf.Abs(closest.transform.position.y- transform.position.y)){
					// chase coin along x-axis
					Vector3 newPos = transform.position;
					newPos.x = newPos.x + x_dir;
					transform.position = newPos;
				} else {
					// chase coin along y-axis
					Vector3 newPos = transform.position;
					newPos.y = newPos.y + y_dir;
					transform.position = newPos;	
				}
				count = 0;
			}
		}	
	}
}
