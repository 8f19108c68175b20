using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;

// One round's score.
public class Score
{
	public int score;

	public Score (int score)
	{
		this.score = score;
	}
}

// The saved scores: a plain text file under Application.persistentDataPath, one score a line.
public class SaveScore
{
	private static List<Score> scores = new List<Score> ();

	private static string path {
		get { return Path.Combine (Application.persistentDataPath, "scores.txt"); }
	}

	public static void Load ()
	{
		scores = new List<Score> ();
		if (File.Exists (path)) {
			foreach (string line in File.ReadAllLines (path)) {
				scores.Add (new Score (int.Parse (line)));
			}
		}
	}

	public static void AddScore (Score score)
	{
		scores.Add (score);
	}

	public static void Save ()
	{
		File.WriteAllLines (path, scores.Select (s => "" + s.score));
	}

	// Ten lines, best score first; a position with no score reads "-".
	public static string[] getLeaderBoard ()
	{
		var best = scores.OrderByDescending (s => s.score).ToList ();
		var board = new string[10];
		for (int i = 0; i < 10; i++) {
			board [i] = (i + 1) + ". " + (i < best.Count ? "" + best [i].score : "-");
		}
		return board;
	}
}
