/*
 * Handles a server event that announces a new match. When the match type is 1 it fills the search
 * screen with the opponent's name, avatar, VIP badge and location. It then builds a Match with
 * five empty question slots and fills each slot from the bundled question XML by matching IDs. The
 * match is added to the shared OnlineGameControl.Matches dictionary, or replaces the existing
 * entry while keeping its chat state. It is then saved, made the current match, and shown either
 * at once or after a five-second coroutine. hideMatch clears the visible-match flag, and
 * actionMatch chooses which button under the match panel a finished match shows.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using System.Xml;
using System;

public partial class MenuOnline:MonoBehaviour
{
	/// <summary>
	/// Reads the payload keys TY, US, AV, OS, CT, IDM, DT, VIP and Q1 to Q5. The int.Parse and
	/// long.Parse calls throw if TY or DT are not numeric, and nothing below runs in that case.
	/// </summary>
	private void newMatch (SocketIO.SocketIOEvent e)
	{
		// Only type 1 updates the opponent details on the search screen. Every other type only
		// raises ShowWaitno and leaves that screen untouched.
		if (int.Parse (e.data ["TY"].str) == 1) {
			showSearchanim = false;
			// State and city texts are cleared first, so they stay blank when the avatar check
			// below skips the location lookup.
			searchGame.transform.GetChild (2).GetChild (3).GetComponent<Text> ().text = "";
			searchGame.transform.GetChild (2).GetChild (4).GetComponent<Text> ().text = "";
			searchGame.transform.GetChild (4).gameObject.SetActive (false);
			searchGame.transform.GetChild (2).GetChild (2).GetComponent<Text> ().text = Fa.faConvert3 (e.data ["US"].str);
			// The avatar value is used directly as a sprite name under the Avatar resources
			// folder.
			searchGame.transform.GetChild (2).GetChild (0).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Avatar/" + e.data ["AV"].str);

			// Location text is looked up from OS (state) and OS plus CT (city) only when the
			// avatar value is not "0".
			if (e.data ["AV"].str != "0") {
				ShowStateCity showStateCity = new ShowStateCity ();
				searchGame.transform.GetChild (2).GetChild (3).GetComponent<Text> ().text = showStateCity.getstate (e.data ["OS"].str);
				searchGame.transform.GetChild (2).GetChild (4).GetComponent<Text> ().text = showStateCity.getcity (e.data ["OS"].str, e.data ["CT"].str);
			}
		} else {
			ShowWaitno = true;
		}
		// Starts from a fresh record: empty winner, zeroed counters and an empty message array. An
		// existing entry's chat fields are copied over further down.
		Match newMatch = new Match ();
		newMatch.idm = e.data ["IDM"].str;
		newMatch.winner = "";
		newMatch.coinCalc = 0;
		newMatch.done = 0;
		// DT becomes the match start time for this player and must parse as a long.
		newMatch.dtstartP1 = long.Parse (e.data ["DT"].str);
		newMatch.type = int.Parse (e.data ["TY"].str);
		newMatch.usernameP2 = e.data ["US"].str;
		newMatch.avatarP2 = e.data ["AV"].str;
		newMatch.newMessage = 0;
		newMatch.newMessageD = 0;
		newMatch.dtlastMessage = 0;
		newMatch.messages = new messageMatch[0];
		// Once a match with this opponent exists, any pending request to or from them is dropped
		// from both dictionaries, which actionMatch checks later.
		if (OnlineGameControl.myreqMatch.ContainsKey (e.data ["US"].str)) {
			OnlineGameControl.myreqMatch.Remove (e.data ["US"].str);
		}
		if (OnlineGameControl.requestMatch.ContainsKey (e.data ["US"].str)) {
			OnlineGameControl.requestMatch.Remove (e.data ["US"].str);
		}
		// Only the exact string "1" marks the opponent as VIP and shows badge child 5. Any other
		// value hides it.
		if (e.data ["VIP"].str == "1") {
			newMatch.vipP2 = true;
			searchGame.transform.GetChild (2).GetChild (5).gameObject.SetActive (true);
		} else {
			searchGame.transform.GetChild (2).GetChild (5).gameObject.SetActive (false);
			newMatch.vipP2 = false;
		}
		// Each slot takes its question ID from the server, with both players' answer, time and
		// coin values zeroed. q.idQ is set to "--" and stays that way if no XML record carries
		// that ID.
		newMatch.question1 = new questionAnswer ();
		newMatch.question1.idQ = e.data ["Q1"].str;
		newMatch.question1.answerP1 = 0;
		newMatch.question1.timeP1 = 0;
		newMatch.question1.coinP1 = 0;
		newMatch.question1.answerP2 = 0;
		newMatch.question1.timeP2 = 0;
		newMatch.question1.coinP2 = 0;
		newMatch.question1.q = new TriviaQuizGame.Types.Question2 ();
		newMatch.question1.q.idQ = "--";
		newMatch.question2 = new questionAnswer ();
		newMatch.question2.idQ = e.data ["Q2"].str;
		newMatch.question2.answerP1 = 0;
		newMatch.question2.timeP1 = 0;
		newMatch.question2.coinP1 = 0;
		newMatch.question2.answerP2 = 0;
		newMatch.question2.timeP2 = 0;
		newMatch.question2.coinP2 = 0;
		newMatch.question2.q = new TriviaQuizGame.Types.Question2 ();
		newMatch.question2.q.idQ = "--";
		newMatch.question3 = new questionAnswer ();
		newMatch.question3.idQ = e.data ["Q3"].str;
		newMatch.question3.answerP1 = 0;
		newMatch.question3.timeP1 = 0;
		newMatch.question3.coinP1 = 0;
		newMatch.question3.answerP2 = 0;
		newMatch.question3.timeP2 = 0;
		newMatch.question3.coinP2 = 0;
		newMatch.question3.q = new TriviaQuizGame.Types.Question2 ();
		newMatch.question3.q.idQ = "--";
		newMatch.question4 = new questionAnswer ();
		newMatch.question4.idQ = e.data ["Q4"].str;
		newMatch.question4.answerP1 = 0;
		newMatch.question4.timeP1 = 0;
		newMatch.question4.coinP1 = 0;
		newMatch.question4.answerP2 = 0;
		newMatch.question4.timeP2 = 0;
		newMatch.question4.coinP2 = 0;
		newMatch.question4.q = new TriviaQuizGame.Types.Question2 ();
		newMatch.question4.q.idQ = "--";
		newMatch.question5 = new questionAnswer ();
		newMatch.question5.idQ = e.data ["Q5"].str;
		newMatch.question5.answerP1 = 0;
		newMatch.question5.timeP1 = 0;
		newMatch.question5.coinP1 = 0;
		newMatch.question5.answerP2 = 0;
		newMatch.question5.timeP2 = 0;
		newMatch.question5.coinP2 = 0;
		newMatch.question5.q = new TriviaQuizGame.Types.Question2 ();
		newMatch.question5.q.idQ = "--";

		// The question database text is parsed again on every event, and the xmlRecords field is
		// overwritten each time.
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.LoadXml (questionDB.text);
		xmlRecords = xmlDoc.GetElementsByTagName ("record");
		// Child elements of a record are matched by name. A missing element leaves its default
		// (empty string, 0, or null answers), and Bonus, Time, Age, Level and Type throw if their
		// text is not an integer.
		foreach (XmlNode record in xmlRecords) {
			XmlNodeList myNodeList = record.ChildNodes;
			string id = "";
			int ty = 0;
			int age = 0;
			int level = 0;
			int bonus = 0;
			int time = 0;
			XmlNode answers = null;
			string qq = "";
			string followup = "";
			foreach (XmlNode mainNode in myNodeList) {
				if (mainNode.Name == "Question") {
					qq = mainNode.InnerText;
				}
				if (mainNode.Name == "Followup") {
					followup = mainNode.InnerText;
				}
				if (mainNode.Name == "Bonus") {
					bonus = int.Parse (mainNode.InnerText);
				}
				if (mainNode.Name == "Time") {
					time = int.Parse (mainNode.InnerText);
				}
				if (mainNode.Name == "Answers") {
					answers = mainNode;
				}
				if (mainNode.Name == "Age") {
					age = int.Parse (mainNode.InnerText);
				}
				if (mainNode.Name == "Level") {
					level = int.Parse (mainNode.InnerText);
				}
				if (mainNode.Name == "Type") {
					ty = int.Parse (mainNode.InnerText);
				}
				if (mainNode.Name == "IDQ") {
					id = mainNode.InnerText;
				}
			}

			// This else-if chain fills at most one slot per record, taking the first slot whose ID
			// matches. If Q1 and Q3 are both "42", only question1 is filled and question3.q.idQ
			// stays "--".
			if (newMatch.question1.idQ == id) {
				newMatch.question1.q.question = qq;
				newMatch.question1.q.followup = followup;
				newMatch.question1.q.bonus = bonus;
				newMatch.question1.q.time = time;
				newMatch.question1.q.idQ = id;
				newMatch.question1.q.age = age;
				newMatch.question1.q.level = level;
				newMatch.question1.q.type = ty;
				// Every question type except 5 uses its own ID as the image name. Type 5 leaves
				// the image field unset.
				if (ty != 5)
					newMatch.question1.q.image = id;
				// The array is sized to every child of Answers, not just Answer elements, and n
				// advances for every child, so each index follows the child's position. With four
				// Answer elements and one XML comment, the array has five entries and the
				// comment's entry stays a blank Answer2.
				if (answers != null) {
					int n = 0;
					newMatch.question1.q.answers = new TriviaQuizGame.Types.Answer2[answers.ChildNodes.Count];
					for (int i = 0; i < newMatch.question1.q.answers.Length; i++) {
						newMatch.question1.q.answers [i] = new TriviaQuizGame.Types.Answer2 ();
					}
					foreach (XmlNode mainNode in answers.ChildNodes) {
						if (mainNode.Name == "Answer") {
							newMatch.question1.q.answers [n].answer = mainNode.InnerText;
							if (mainNode.Attributes.GetNamedItem ("correct") != null) {
								// bool.Parse accepts "true" or "false" in any letter case and
								// throws on other text. Without the attribute, isCorrect keeps its
								// default.
								newMatch.question1.q.answers [n].isCorrect = bool.Parse (mainNode.Attributes.GetNamedItem ("correct").InnerText);
							}
							// The optional image attribute names a picture for this answer;
							// without it the field stays unset.
							if (mainNode.Attributes.GetNamedItem ("image") != null) {
								newMatch.question1.q.answers [n].image = mainNode.Attributes.GetNamedItem ("image").InnerText;
							}
						}
						n++;
					}
				}
			} else if (newMatch.question2.idQ == id) {
				newMatch.question2.q.question = qq;
				newMatch.question2.q.followup = followup;
				newMatch.question2.q.bonus = bonus;
				newMatch.question2.q.time = time;
				newMatch.question2.q.idQ = id;
				newMatch.question2.q.age = age;
				newMatch.question2.q.level = level;
				newMatch.question2.q.type = ty;
				if (ty != 5)
					newMatch.question2.q.image = id;
				if (answers != null) {
					int n = 0;
					newMatch.question2.q.answers = new TriviaQuizGame.Types.Answer2[answers.ChildNodes.Count];
					for (int i = 0; i < newMatch.question2.q.answers.Length; i++) {
						newMatch.question2.q.answers [i] = new TriviaQuizGame.Types.Answer2 ();
					}
					foreach (XmlNode mainNode in answers.ChildNodes) {
						if (mainNode.Name == "Answer") {
							newMatch.question2.q.answers [n].answer = mainNode.InnerText;
							if (mainNode.Attributes.GetNamedItem ("correct") != null) {
								newMatch.question2.q.answers [n].isCorrect = bool.Parse (mainNode.Attributes.GetNamedItem ("correct").InnerText);
							}
							if (mainNode.Attributes.GetNamedItem ("image") != null) {
								newMatch.question2.q.answers [n].image = mainNode.Attributes.GetNamedItem ("image").InnerText;
							}
						}
						n++;
					}
				}
			} else if (newMatch.question3.idQ == id) {
				newMatch.question3.q.question = qq;
				newMatch.question3.q.followup = followup;
				newMatch.question3.q.bonus = bonus;
				newMatch.question3.q.time = time;
				newMatch.question3.q.idQ = id;
				newMatch.question3.q.age = age;
				newMatch.question3.q.level = level;
				newMatch.question3.q.type = ty;
				if (ty != 5)
					newMatch.question3.q.image = id;
				if (answers != null) {
					int n = 0;
					newMatch.question3.q.answers = new TriviaQuizGame.Types.Answer2[answers.ChildNodes.Count];
					for (int i = 0; i < newMatch.question3.q.answers.Length; i++) {
						newMatch.question3.q.answers [i] = new TriviaQuizGame.Types.Answer2 ();
					}
					foreach (XmlNode mainNode in answers.ChildNodes) {
						if (mainNode.Name == "Answer") {
							newMatch.question3.q.answers [n].answer = mainNode.InnerText;
							if (mainNode.Attributes.GetNamedItem ("correct") != null) {
								newMatch.question3.q.answers [n].isCorrect = bool.Parse (mainNode.Attributes.GetNamedItem ("correct").InnerText);
							}
							if (mainNode.Attributes.GetNamedItem ("image") != null) {
								newMatch.question3.q.answers [n].image = mainNode.Attributes.GetNamedItem ("image").InnerText;
							}
						}
						n++;
					}
				}
			} else if (newMatch.question4.idQ == id) {
				newMatch.question4.q.question = qq;
				newMatch.question4.q.followup = followup;
				newMatch.question4.q.bonus = bonus;
				newMatch.question4.q.time = time;
				newMatch.question4.q.idQ = id;
				newMatch.question4.q.age = age;
				newMatch.question4.q.level = level;
				newMatch.question4.q.type = ty;
				if (ty != 5)
					newMatch.question4.q.image = id;
				if (answers != null) {
					int n = 0;
					newMatch.question4.q.answers = new TriviaQuizGame.Types.Answer2[answers.ChildNodes.Count];
					for (int i = 0; i < newMatch.question4.q.answers.Length; i++) {
						newMatch.question4.q.answers [i] = new TriviaQuizGame.Types.Answer2 ();
					}
					foreach (XmlNode mainNode in answers.ChildNodes) {
						if (mainNode.Name == "Answer") {
							newMatch.question4.q.answers [n].answer = mainNode.InnerText;
							if (mainNode.Attributes.GetNamedItem ("correct") != null) {
								newMatch.question4.q.answers [n].isCorrect = bool.Parse (mainNode.Attributes.GetNamedItem ("correct").InnerText);
							}
							if (mainNode.Attributes.GetNamedItem ("image") != null) {
								newMatch.question4.q.answers [n].image = mainNode.Attributes.GetNamedItem ("image").InnerText;
							}
						}
						n++;
					}
				}
			} else if (newMatch.question5.idQ == id) {
				newMatch.question5.q.question = qq;
				newMatch.question5.q.followup = followup;
				newMatch.question5.q.bonus = bonus;
				newMatch.question5.q.time = time;
				newMatch.question5.q.idQ = id;
				newMatch.question5.q.age = age;
				newMatch.question5.q.level = level;
				newMatch.question5.q.type = ty;
				if (ty != 5)
					newMatch.question5.q.image = id;
				if (answers != null) {
					int n = 0;
					newMatch.question5.q.answers = new TriviaQuizGame.Types.Answer2[answers.ChildNodes.Count];
					for (int i = 0; i < newMatch.question5.q.answers.Length; i++) {
						newMatch.question5.q.answers [i] = new TriviaQuizGame.Types.Answer2 ();
					}
					foreach (XmlNode mainNode in answers.ChildNodes) {
						if (mainNode.Name == "Answer") {
							newMatch.question5.q.answers [n].answer = mainNode.InnerText;
							if (mainNode.Attributes.GetNamedItem ("correct") != null) {
								newMatch.question5.q.answers [n].isCorrect = bool.Parse (mainNode.Attributes.GetNamedItem ("correct").InnerText);
							}
							if (mainNode.Attributes.GetNamedItem ("image") != null) {
								newMatch.question5.q.answers [n].image = mainNode.Attributes.GetNamedItem ("image").InnerText;
							}
						}
						n++;
					}
				}
			}

		}

		// A new match ID is added and also inserted into the MatchManager's list of unfinished
		// matches.
		if (!OnlineGameControl.Matches.ContainsKey (e.data ["IDM"].str)) {
			OnlineGameControl.Matches.Add (e.data ["IDM"].str, newMatch);
			GetComponent<MatchManager> ().insertToNotEnds (newMatch);
		} else {
			// For a known ID, the unread counters, last-message time and message history are
			// carried over from the old entry before it is replaced. This way a repeated event
			// does not wipe the chat. ReadMatch is then called instead of inserting the match
			// again.
			newMatch.newMessage = OnlineGameControl.Matches [e.data ["IDM"].str].newMessage;
			newMatch.newMessageD = OnlineGameControl.Matches [e.data ["IDM"].str].newMessageD;
			newMatch.dtlastMessage = OnlineGameControl.Matches [e.data ["IDM"].str].dtlastMessage;
			newMatch.messages = OnlineGameControl.Matches [e.data ["IDM"].str].messages;
			OnlineGameControl.Matches [e.data ["IDM"].str] = newMatch;
			GetComponent<MatchManager> ().ReadMatch ();
		}

		// User data is saved only after the Matches dictionary holds the new record.
		coiGem.saveUserDataOnline ();
		// curMatch is the record that actionMatch reads on later calls.
		OnlineGameControl.curMatch = newMatch;
		// When showMatchch is 1, the search screen closes and the match is shown at once.
		// Otherwise the coroutine below does the same after a delay.
		if (showMatchch == 1) {
			searchGame.SetActive (false);
			showMatch ();
		} else {
			StartCoroutine (this.showMatchRandom ());
		}
	}

	/// <summary>
	/// Waits five seconds of scaled game time, then closes the search screen and shows the match.
	/// </summary>
	private IEnumerator showMatchRandom ()
	{
		yield return new WaitForSeconds (5.0f);
		searchGame.SetActive (false);
		showMatch ();
	}

	/// <summary>
	/// Clearing showMatchch makes actionMatch do nothing until the flag is set to 1 again.
	/// chatActive is also turned off before the MatchManager refreshes match times.
	/// </summary>
	public void hideMatch ()
	{
		showMatchch = 0;
		chatActive = false;
		GetComponent<MatchManager> ().refreshTimeMatch ();
	}

	/// <summary>
	/// Acts only when a current match is set, showMatchch is 1 and the match's done value is 1.
	/// Under child 6 of gamesObjects[1], it turns off children 0 and 2 and turns on exactly one of
	/// children 1, 3 or 4.
	/// </summary>
	private void actionMatch ()
	{
		if (OnlineGameControl.curMatch.idm != null) {
			if (showMatchch == 1) {
				if (OnlineGameControl.curMatch.done == 1) {
					// myreqMatch is checked before requestMatch, so an opponent found in both
					// dictionaries gets child 3.
					if (OnlineGameControl.myreqMatch.ContainsKey (OnlineGameControl.curMatch.usernameP2)) {
						gamesObjects [1].GetChild (6).GetChild (0).gameObject.SetActive (false);
						gamesObjects [1].GetChild (6).GetChild (1).gameObject.SetActive (false);
						gamesObjects [1].GetChild (6).GetChild (2).gameObject.SetActive (false);
						gamesObjects [1].GetChild (6).GetChild (3).gameObject.SetActive (true);
						gamesObjects [1].GetChild (6).GetChild (4).gameObject.SetActive (false);
					} else if (OnlineGameControl.requestMatch.ContainsKey (OnlineGameControl.curMatch.usernameP2)) {
						gamesObjects [1].GetChild (6).GetChild (0).gameObject.SetActive (false);
						gamesObjects [1].GetChild (6).GetChild (1).gameObject.SetActive (false);
						gamesObjects [1].GetChild (6).GetChild (2).gameObject.SetActive (false);
						gamesObjects [1].GetChild (6).GetChild (3).gameObject.SetActive (false);
						gamesObjects [1].GetChild (6).GetChild (4).gameObject.SetActive (true);
					} else {
						// With no pending request in either dictionary, child 1 is the one shown.
						gamesObjects [1].GetChild (6).GetChild (0).gameObject.SetActive (false);
						gamesObjects [1].GetChild (6).GetChild (1).gameObject.SetActive (true);
						gamesObjects [1].GetChild (6).GetChild (2).gameObject.SetActive (false);
						gamesObjects [1].GetChild (6).GetChild (3).gameObject.SetActive (false);
						gamesObjects [1].GetChild (6).GetChild (4).gameObject.SetActive (false);
					}
				}
			}
		}
	}
}
