using UnityEngine;

/// <summary>
/// Builds a columns x rows grid of trigger tiles on layer 3 tagged "tile". Cell (x, y) is centred
/// at (x + 0.5, -y - 0.5), so rows grow downward.
/// </summary>
[System.Serializable]
public class tilescript : MonoBehaviour {

	public GameObject prefab;                                   // boundary gameObject prefab
    public GameObject[,] cells;                                 // two dimensional gameObject array
    public float rows;
	public float columns;
    public tilescript(){

	}

	// Use this for initialization
	public virtual void Start () {
        // The float sizes are truncated to whole numbers for the array.
        cells = new GameObject[(int)columns,(int)rows];

        for(int x = 0; x < columns; x += 1){
            for(int y = 0; y < rows; y += 1){
                //makes hitboxes of invisible things around board
            	cells[x,y] = (GameObject)Instantiate( prefab, new Vector3( x+0.5f, -y-0.5f, 0 ), Quaternion.identity );
        		cells[x,y].layer = 3;
				addCollider(cells[x,y]);
				cells[x,y].tag = "tile";
        	}
        }
	}

	// Update is called once per frame
	public virtual void Update () {
	}


    public virtual void addCollider(GameObject tile){
        // Zero gravity keeps the tiles from falling once they have a Rigidbody2D.
        tile.AddComponent<BoxCollider2D>();
        tile.GetComponent<Collider2D>().isTrigger = true;
        tile.AddComponent<Rigidbody2D>();
        tile.GetComponent<Rigidbody2D>().mass = 0;
        tile.GetComponent<Rigidbody2D>().gravityScale = 0;
    }
	public virtual void OnTriggerEnter2D( Collider2D hit ){
	}
}
