/*
 * Glides its object toward the first object tagged Player, at moveSpeed units per second.
 */
using System;
using UnityEngine;

[System.Serializable]
public class pathfinding : MonoBehaviour 
{

	public Transform target;
	public int moveSpeed;
	public Transform myTransform;
	public pathfinding(){
		moveSpeed = 2;
	}

	public  virtual void Awake () {
		myTransform = transform;
	}


	// Use this for initialization
	public  virtual void Start () {
		target = GameObject.FindWithTag("Player").transform;
	}

	public  virtual void Update () {
		float length = moveSpeed * Time.deltaTime;
		
		// MoveTowards never passes the target.
		myTransform.position = Vector3.MoveTowards(myTransform.position, target.position, length);
	}
}
