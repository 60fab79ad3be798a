using UnityEngine;

[System.Serializable]
public class enemybasescript : MonoBehaviour {

	public GameObject prefab;                                   // enemy base gameObject prefab
    public GameObject[,] cells;                                 // two dimensional gameObject array
    public float rows;
	public float columns;
	public tilescript ts;
    public enemybasescript(){
	}

	// Use this for initialization
	public virtual void Start () {
		rows = 7;	
	}

	// Update is called once per frame
	public virtual void Update () {
	}

	/// <summary>
	/// Maps a world position to a tile cell, so x must be at least 0 and y at most 0. (3.5, -2.5)
	/// truncates to cell [3, 2]. The tag marks the enemy base.
	/// </summary>
	public virtual void makeHome(Vector3 pos){
		ts.cells[(int)pos.x, (int)-pos.y] = (GameObject) Instantiate( prefab, new Vector3( pos.x, pos.y, 0 ), Quaternion.identity );
		ts.cells[(int)pos.x, (int)-pos.y].layer = 2;
		ts.cells[(int)pos.x, (int)-pos.y].tag = "enemy_base";
	}
}
