using UnityEngine;
using UnityEngine.UI;

public class leaderBoardScript : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
		string boardText = "";
		SaveScore.Load ();
		// A zero score is added so the list holds entries before getLeaderBoard; the loop below
		// reads exactly ten.
		SaveScore.AddScore (new Score (0));
		string[] leaderboard = SaveScore.getLeaderBoard ();
		for (int i = 0; i < 10; i++) {
			boardText += (leaderboard[i] + "\n");
		}
		text.text = boardText;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}

	public Text text;

}
