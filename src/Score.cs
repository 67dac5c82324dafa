/*
 * Keeps the high-score table as two parallel lists, with entry i pairing score[i] and name[i]. The
 * table is stored as XML in Scores.txt in the working directory.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("Score")]
public class Score {
	public List<int> score = new List<int>();
	public List<string> name = new List<string>();

	public void LoadScores() {
		// Any failure, such as a missing file, is swallowed and leaves the current lists as they
		// were.
		try {
				XmlSerializer serializer = new XmlSerializer(typeof(Score));
				using FileStream stream = new FileStream("./Scores.txt", FileMode.Open);
				Score hs = serializer.Deserialize(stream) as Score;
				score = hs.score;
				name = hs.name;
				stream.Close();
			}
			catch {

			}

	}

	public void ChangeName(string _name) {
		// Renames the most recently added entry, so at least one entry must exist.
		name [name.Count - 1] = _name;
		ShowHighScore ();
		save ();
	}

	public void SaveScore(int _score, string _name) {
		score.Add (_score);
		name.Add (_name);
		save ();
	}

	public void save() {
		XmlSerializer serializer = new XmlSerializer(typeof(Score));
		FileStream stream = new FileStream ("./Scores.txt", FileMode.Create);
		serializer.Serialize(stream, this);
		stream.Close();
	}

	/// <summary>
	/// Entries are shown in stored order, not sorted.
	/// </summary>
	public void ShowHighScore() {
		UnityEngine.UI.Text uiText = GameObject.Find ("High-Score").GetComponent<UnityEngine.UI.Text>();
		uiText.text = string.Empty;
		for(int i = 0; i < score.Count; i++) {
			uiText.text += name[i] + " : " + score[i] +"\n";
		}
	}
}
