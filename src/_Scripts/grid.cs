using System;
using UnityEngine;

/// <summary>
/// A cell starts white.
/// </summary>
[System.Serializable]
public class GridCell  
{
    public Color color ;
    public bool filling ;
    public GridCell(){
            color = Color.white;
	}

}

[System.Serializable]
public class grid : MonoBehaviour {

    public int width ;                      // grid width
    public int height ;                     // grid height
    public GridCell[,] cells;               // two dimensional array of GridCell's corresponding to each board square
    public float cellSize ;                 // size of the square
    public Renderer bound;                  // boundary box


    /// <summary>
    /// Defaults of 20 x 20 cells of size 1. Serialized values from the scene replace these.
    /// </summary>
    public grid(){
        width = 20;
        height = 20;
        cellSize = 1.0f;
	}


	// Use this for initialization
	public virtual void Start () {
		// Needs a Renderer on the same object. The logged centre is in world space.
		bound = GetComponent<Renderer>();
		
		Vector3 center = bound.bounds.center;
		print(center);
	}
	
	// Update is called once per frame
	public virtual void Update () {

	}
}
