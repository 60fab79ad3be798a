using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Credits screen with two unlabelled buttons. The upper one loads level1 and the lower one returns
/// to the title.
/// </summary>
[System.Serializable]
public class credits : MonoBehaviour {

public GUIStyle style;
public GUIStyle style2;

    public credits(){
	}


	// Use this for initialization
	public virtual void Start () 
	{	
	}

	public virtual void OnGUI()
		{
			GUILayout.BeginArea(new Rect(0,0,Screen.width,Screen.height));
				StartPrompt();
				GUILayout.EndArea();
		}
		
		// The following Function is called to manage the GUI
		public virtual void StartPrompt()
		{
			int h = 400; //set group height
			int w = 400; //set group width
			float winX = Screen.width / 2; //get the half position of the window
			float winY = Screen.height / 2; //get the half position of the window
			int sh = h / 2; //used to position GUI to center of group
			int sw = w / 2; //used to position GUI to center of group
			// A 400 square centred on screen; at 1920x1080 it starts at (760, 340).
			GUI.BeginGroup (new Rect (winX - sh, winY-sw, h, w)); //Begin Group code. Everything between is bound to group objects
			int startText_width = 200; //set button width
			int startText_height = 80; //set button height
			GUI.skin.button = style;
			// 80/2/3 is 13 in integer division, so this 200x80 button sits at (100, 187) in the
			// group.
			if(GUI.Button (new Rect (sw - startText_width/2, sh - startText_height/2 / 3, startText_width, startText_height),string.Empty)){
				SceneManager.LoadScene("level1");
			}
			GUI.skin.button = style2;
			// The 300x80 button sits at (50, 270): 200 - 40 + 110.
			if(GUI.Button (new Rect (sw - 150, sh - startText_height/2 + 110, 300, startText_height),string.Empty)){
				SceneManager.LoadScene("title");
			}
			GUI.EndGroup ();
		}
}
