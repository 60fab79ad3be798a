/*
 * Removes its coin when the player square or an enemy enters its trigger, and reports who took it
 * by message.
 */
using UnityEngine;

[System.Serializable]
public class coinscript : MonoBehaviour {

	public GameObject coin;
	public GameObject square;
    public coinscript(){
	}

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {

	}

	public virtual void OnTriggerEnter2D( Collider2D hit ){

		if(hit.gameObject.tag == "player_square"){
			Destroy(coin);
			hit.gameObject.SendMessage("AddMoney", 1);
		}
			else if(hit.gameObject.tag == "enemy"){
				Destroy(coin);
				// The enemy is not credited itself; the object named Square is told through
				// AddEnemyMoney, so it can count coins lost.
				square = GameObject.Find("Square");
				square.SendMessage("AddEnemyMoney", 1);

		}
	}
}
