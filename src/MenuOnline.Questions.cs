/*
 * Sends profile, question-fetch and match-result messages over the socket, and builds a local
 * match from a server event. Each outgoing message carries a CHK field: encrypt applied to the
 * message's own values plus OnlineGameControl.username, placed between two fixed strings.
 * getQuestionServer and waiteCheckQuestion form a retry loop. The coroutine watches a question
 * slot of OnlineGameControl.curMatch and asks again if the slot is still unfilled. newMatchRequest
 * fills each question from the local XML question database, then adds or replaces the entry in
 * OnlineGameControl.Matches. It also refreshes curMatch when that match is the one on display.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Xml;
using ArabicSupport;
using SocketIO;

public partial class MenuOnline : MonoBehaviour
	{
		/// <summary>
		/// Checks the email only when it is non-empty, so an empty email is sent as-is. An invalid
		/// non-empty email shows a toast and returns before the wait flag is set or anything is
		/// emitted.
		/// </summary>
		public void updateStateCity(){
			if(EmailProfile.text.Length>0 && !EmailIsValid(EmailProfile.text)){
				jo.Call("makeToast", "ایمیل وارد شده نامعتبر می باشد.");
				return;
			}

			// The wait flag is raised and its timer reset before the emit, so the wait state
			// covers the whole round trip of the "UpOC" message.
			ShowWait = true;
			timewait = 0;

			JSONObject send = new JSONObject (JSONObject.Type.OBJECT);
			send.AddField ("OS", OnlineGameControl.IDStateTemp);
			send.AddField ("CT", OnlineGameControl.IDCityTemp);
			send.AddField ("EM", EmailProfile.text);
			// The state id, city id, email and username are joined with no separators. Changing
			// the order or any of these values changes the CHK result.
			send.AddField ("CHK", encrypt("<CHK_SALT_PREFIX_1>" + OnlineGameControl.IDStateTemp.ToString () + OnlineGameControl.IDCityTemp.ToString () + EmailProfile.text + OnlineGameControl.username + "<CHK_SALT_SUFFIX_1>"));
			socket.Emit ("UpOC",send);
		}

		/// <summary>
		/// Emits "GtQst" and then starts a watcher coroutine. The watcher may call this method
		/// again, so each retry starts a fresh 20-second watch for the same question slot.
		/// </summary>
		void getQuestionServer(string idQuestion, string idMatch, int numQuestion){
			JSONObject send = new JSONObject (JSONObject.Type.OBJECT);
			send.AddField ("IDQ", idQuestion);
			send.AddField ("IDM", idMatch);
			send.AddField ("NQ", numQuestion);
			send.AddField ("CHK", encrypt("<CHK_SALT_PREFIX_2>" + idQuestion + idMatch + numQuestion.ToString() + OnlineGameControl.username + "<CHK_SALT_SUFFIX_2>"));
			socket.Emit ("GtQst",send);
			StartCoroutine(waiteCheckQuestion(idQuestion,idMatch,numQuestion));
		}

		/// <summary>
		/// Reports player one's five answers, each packed as "answer:time". For example, answerP1 2
		/// with timeP1 7 gives "2:7". The US and PW fields use this class's own username and
		/// password, while CHK uses OnlineGameControl.username.
		/// </summary>
		void saveQuestionResult(Match question){
			JSONObject send = new JSONObject (JSONObject.Type.OBJECT);

			string Q1 = question.question1.answerP1.ToString() + ":" + question.question1.timeP1.ToString();
			string Q2 = question.question2.answerP1.ToString() + ":" + question.question2.timeP1.ToString();
			string Q3 = question.question3.answerP1.ToString() + ":" + question.question3.timeP1.ToString();
			string Q4 = question.question4.answerP1.ToString() + ":" + question.question4.timeP1.ToString();
			string Q5 = question.question5.answerP1.ToString() + ":" + question.question5.timeP1.ToString();

			send.AddField ("Q1", Q1);
			send.AddField ("Q2", Q2);
			send.AddField ("Q3", Q3);
			send.AddField ("Q4", Q4);
			send.AddField ("Q5", Q5);
			send.AddField ("US", username);
			send.AddField ("PW", password);
			send.AddField ("IDM", question.idm);
			// CHK covers the match id and the five packed strings, colons included, so it must be
			// built from exactly the Q1–Q5 values sent above.
			send.AddField ("CHK", encrypt("<CHK_SALT_PREFIX_3>" + question.idm + Q1 + Q2 + Q3 + Q4 + Q5 + OnlineGameControl.username + "<CHK_SALT_SUFFIX_3>"));

			socket.Emit ("SvMt",send);
			// resendMatch is set only after the emit call returns.
			resendMatch = 1;
		}

		/// <summary>
		/// Polls once per second, for at most 20 seconds, until slot numQ of curMatch holds a
		/// loaded question, meaning its idQ is no longer "--". A numQ outside 1–5 matches no case,
		/// so the loop runs the full 20 seconds and nothing is resent.
		/// </summary>
		IEnumerator waiteCheckQuestion(string idq, string idm, int numQ){
			int s;
			for (s = 0; s < 20; s++) {
				yield return new WaitForSeconds (1);
				if (OnlineGameControl.curMatch.idm == idm) {
					switch(numQ) {
						case 1:
							if(OnlineGameControl.curMatch.question1.q.idQ != "--"){
								// Setting s to 222 ends the loop, but the loop's own increment
								// then makes s 223. The final block therefore still runs, and its
								// "--" checks are what keep it from resending.
								s = 222;
							}
							break;
						case 2:
							if(OnlineGameControl.curMatch.question2.q.idQ != "--"){
								s = 222;
							}
							break;
						case 3:
							if(OnlineGameControl.curMatch.question3.q.idQ != "--"){
								s = 222;
							}
							break;
						case 4:
							if(OnlineGameControl.curMatch.question4.q.idQ != "--"){
								s = 222;
							}
							break;
						case 5:
							if(OnlineGameControl.curMatch.question5.q.idQ != "--"){
								s = 222;
							}
							break;
					}
				} else {
					// The current match changed to another id, so waiting stops. This break skips
					// the increment and leaves s at exactly 222, which skips the resend block.
					s = 222;
					break;
				}
			}

			// Reached after a timeout, where s is 20, or after a found question. A new request
			// goes out only if curMatch is still this match and the slot is still "--".
			if (s != 222) {
				if (OnlineGameControl.curMatch.idm == idm) {
					switch(numQ) {
						case 1:
							if(OnlineGameControl.curMatch.question1.q.idQ == "--"){
								getQuestionServer(idq,idm,numQ);
							}
							break;
						case 2:
							if(OnlineGameControl.curMatch.question2.q.idQ == "--"){
								getQuestionServer(idq,idm,numQ);
							}
							break;
						case 3:
							if(OnlineGameControl.curMatch.question3.q.idQ == "--"){
								getQuestionServer(idq,idm,numQ);
							}
							break;
						case 4:
							if(OnlineGameControl.curMatch.question4.q.idQ == "--"){
								getQuestionServer(idq,idm,numQ);
							}
							break;
						case 5:
							if(OnlineGameControl.curMatch.question5.q.idQ == "--"){
								getQuestionServer(idq,idm,numQ);
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Builds a fresh Match from the event fields. DT is read with long.Parse and TY with
		/// int.Parse, so malformed text throws before anything is stored. The opponent's username
		/// is removed from both pending-request dictionaries, because a match with them now exists.
		/// </summary>
		void newMatchRequest(SocketIOEvent e) {
			Match nm = new Match ();
			nm.idm = e.data ["IDM"].str;
			nm.winner = "";
			nm.coinCalc = 0;
			nm.done = 0;
			nm.dtstartP1 = long.Parse(e.data ["DT"].str);
			nm.type = int.Parse(e.data ["TY"].str);
			nm.usernameP2 = e.data ["US"].str;
			nm.avatarP2 = e.data ["AV"].str;

			nm.newMessage = 0;
			nm.newMessageD = 0;
			nm.dtlastMessage = 0;
			nm.messages = new messageMatch[0];

			if (OnlineGameControl.myreqMatch.ContainsKey (e.data ["US"].str)) {
				OnlineGameControl.myreqMatch.Remove (e.data ["US"].str);
			}
			if (OnlineGameControl.requestMatch.ContainsKey (e.data ["US"].str)) {
				OnlineGameControl.requestMatch.Remove (e.data ["US"].str);
			}

			// Only the exact string "1" marks the opponent as VIP. Any other value gives false.
			if (e.data ["VIP"].str == "1") {
				nm.vipP2 = true;
			} else {
				nm.vipP2 = false;
			}

			nm.question1 = new questionAnswer ();
			nm.question1.idQ = e.data ["Q1"].str;
			nm.question1.answerP1 = 0;
			nm.question1.timeP1 = 0;
			nm.question1.coinP1 = 0;
			nm.question1.answerP2 = 0;
			nm.question1.timeP2 = 0;
			nm.question1.coinP2 = 0;
			nm.question1.q = new TriviaQuizGame.Types.Question2();
			// "--" marks question text as not yet loaded. waiteCheckQuestion polls for this value,
			// and it stays in place if no XML record carries this slot's id.
			nm.question1.q.idQ = "--";

			nm.question2 = new questionAnswer ();
			nm.question2.idQ = e.data ["Q2"].str;
			nm.question2.answerP1 = 0;
			nm.question2.timeP1 = 0;
			nm.question2.coinP1 = 0;
			nm.question2.answerP2 = 0;
			nm.question2.timeP2 = 0;
			nm.question2.coinP2 = 0;
			nm.question2.q = new TriviaQuizGame.Types.Question2();
			nm.question2.q.idQ = "--";

			nm.question3 = new questionAnswer ();
			nm.question3.idQ = e.data ["Q3"].str;
			nm.question3.answerP1 = 0;
			nm.question3.timeP1 = 0;
			nm.question3.coinP1 = 0;
			nm.question3.answerP2 = 0;
			nm.question3.timeP2 = 0;
			nm.question3.coinP2 = 0;
			nm.question3.q = new TriviaQuizGame.Types.Question2();
			nm.question3.q.idQ = "--";

			nm.question4 = new questionAnswer ();
			nm.question4.idQ = e.data ["Q4"].str;
			nm.question4.answerP1 = 0;
			nm.question4.timeP1 = 0;
			nm.question4.coinP1 = 0;
			nm.question4.answerP2 = 0;
			nm.question4.timeP2 = 0;
			nm.question4.coinP2 = 0;
			nm.question4.q = new TriviaQuizGame.Types.Question2();
			nm.question4.q.idQ = "--";

			nm.question5 = new questionAnswer ();
			nm.question5.idQ = e.data ["Q5"].str;
			nm.question5.answerP1 = 0;
			nm.question5.timeP1 = 0;
			nm.question5.coinP1 = 0;
			nm.question5.answerP2 = 0;
			nm.question5.timeP2 = 0;
			nm.question5.coinP2 = 0;
			nm.question5.q = new TriviaQuizGame.Types.Question2();
			nm.question5.q.idQ = "--";

			// The whole question database is parsed again on every event, and every record element
			// is scanned. The node list is also kept in the xmlRecords field.
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(questionDB.text);
			xmlRecords = xmlDoc.GetElementsByTagName("record");

			foreach (XmlNode node in xmlRecords)
			{
				//Nodes 
				XmlNodeList ChildNodes = node.ChildNodes;
				// These defaults reset for each record, so a record missing a child element yields
				// 0 or an empty string for that field. A non-numeric Bonus, Time, Age, Level or
				// Type makes int.Parse throw.
				string IDQ = "";
				int Type = 0;
				int Age = 0;
				int Level = 0;
				int Bonus = 0;
				int Time = 0;
				XmlNode ChildAnsNodes = null;
				string question = "";
				string followup = "";

				foreach (XmlNode chnode in ChildNodes)
				{  
					if (chnode.Name == "Question")
					{
						question = chnode.InnerText;
					}

					if (chnode.Name == "Followup")
					{
						followup = chnode.InnerText;
					}

					if (chnode.Name == "Bonus")
					{
						Bonus = int.Parse(chnode.InnerText);
					}

					if (chnode.Name == "Time")
					{
						Time = int.Parse(chnode.InnerText);
					}

					if (chnode.Name == "Answers")
					{ 
						ChildAnsNodes =  chnode;
					}

					if (chnode.Name == "Age")
					{
						Age = int.Parse(chnode.InnerText);
					}

					if (chnode.Name == "Level")
					{
						Level = int.Parse(chnode.InnerText);
					}

					if (chnode.Name == "Type")
					{
						Type = int.Parse(chnode.InnerText);
					}

					if (chnode.Name == "IDQ")
					{
						IDQ = chnode.InnerText;
					}
				}

				// The else-if chain lets one record fill only the first slot whose id matches. If
				// two slots share an id, the later slot keeps "--".
				if (nm.question1.idQ == IDQ) {
					nm.question1.q.question = question;
					nm.question1.q.followup = followup;
					nm.question1.q.bonus = Bonus;
					nm.question1.q.time = Time;
					nm.question1.q.idQ = IDQ;
					nm.question1.q.age = Age;
					nm.question1.q.level = Level;
					nm.question1.q.type = Type;
					// For every type except 5, the question id is used as the image name. Type 5
					// leaves image unset.
					if (Type != 5) {
						nm.question1.q.image = IDQ;
					}

					// The array is sized to all child nodes of Answers, not just Answer elements,
					// and j advances for every child. For example, children Answer, comment,
					// Answer give length 3, with index 1 left as an empty Answer2.
					if (ChildAnsNodes != null) {
						int j = 0;
						nm.question1.q.answers = new TriviaQuizGame.Types.Answer2[ChildAnsNodes.ChildNodes.Count];
						for(int k=0;k<nm.question1.q.answers.Length;k++){
							nm.question1.q.answers [k] = new TriviaQuizGame.Types.Answer2 ();
						}

						foreach (XmlNode chnodea in ChildAnsNodes.ChildNodes)
						{  
							if (chnodea.Name == "Answer")
							{
								nm.question1.q.answers[j].answer = chnodea.InnerText;

								if (chnodea.Attributes.GetNamedItem ("correct") != null) {
									// isCorrect is set only when the attribute exists. bool.Parse
									// accepts only true or false, ignoring case, and throws
									// otherwise.
									nm.question1.q.answers[j].isCorrect = bool.Parse (chnodea.Attributes.GetNamedItem ("correct").InnerText);
								}

								if (chnodea.Attributes.GetNamedItem ("image") != null) {
									nm.question1.q.answers[j].image = chnodea.Attributes.GetNamedItem ("image").InnerText;
								}
							}
							j++;
						}
					}
				} else if (nm.question2.idQ == IDQ) {
					nm.question2.q.question = question;
					nm.question2.q.followup = followup;
					nm.question2.q.bonus = Bonus;
					nm.question2.q.time = Time;
					nm.question2.q.idQ = IDQ;
					nm.question2.q.age = Age;
					nm.question2.q.level = Level;
					nm.question2.q.type = Type;
					if (Type != 5) {
						nm.question2.q.image = IDQ;
					}

					if (ChildAnsNodes != null) {
						int j = 0;
						nm.question2.q.answers = new TriviaQuizGame.Types.Answer2[ChildAnsNodes.ChildNodes.Count];
						for(int k=0;k<nm.question2.q.answers.Length;k++){
							nm.question2.q.answers [k] = new TriviaQuizGame.Types.Answer2 ();
						}

						foreach (XmlNode chnodea in ChildAnsNodes.ChildNodes)
						{  
							if (chnodea.Name == "Answer")
							{
								nm.question2.q.answers[j].answer = chnodea.InnerText;

								if (chnodea.Attributes.GetNamedItem ("correct") != null) {
									nm.question2.q.answers[j].isCorrect = bool.Parse (chnodea.Attributes.GetNamedItem ("correct").InnerText);
								}

								if (chnodea.Attributes.GetNamedItem ("image") != null) {
									nm.question2.q.answers[j].image = chnodea.Attributes.GetNamedItem ("image").InnerText;
								}
							}
							j++;
						}
					}
				} else if (nm.question3.idQ == IDQ) {
					nm.question3.q.question = question;
					nm.question3.q.followup = followup;
					nm.question3.q.bonus = Bonus;
					nm.question3.q.time = Time;
					nm.question3.q.idQ = IDQ;
					nm.question3.q.age = Age;
					nm.question3.q.level = Level;
					nm.question3.q.type = Type;
					if (Type != 5) {
						nm.question3.q.image = IDQ;
					}

					if (ChildAnsNodes != null) {
						int j = 0;
						nm.question3.q.answers = new TriviaQuizGame.Types.Answer2[ChildAnsNodes.ChildNodes.Count];
						for(int k=0;k<nm.question3.q.answers.Length;k++){
							nm.question3.q.answers [k] = new TriviaQuizGame.Types.Answer2 ();
						}

						foreach (XmlNode chnodea in ChildAnsNodes.ChildNodes)
						{  
							if (chnodea.Name == "Answer")
							{
								nm.question3.q.answers[j].answer = chnodea.InnerText;

								if (chnodea.Attributes.GetNamedItem ("correct") != null) {
									nm.question3.q.answers[j].isCorrect = bool.Parse (chnodea.Attributes.GetNamedItem ("correct").InnerText);
								}

								if (chnodea.Attributes.GetNamedItem ("image") != null) {
									nm.question3.q.answers[j].image = chnodea.Attributes.GetNamedItem ("image").InnerText;
								}
							}
							j++;
						}
					}
				} else if (nm.question4.idQ == IDQ) {
					nm.question4.q.question = question;
					nm.question4.q.followup = followup;
					nm.question4.q.bonus = Bonus;
					nm.question4.q.time = Time;
					nm.question4.q.idQ = IDQ;
					nm.question4.q.age = Age;
					nm.question4.q.level = Level;
					nm.question4.q.type = Type;
					if (Type != 5) {
						nm.question4.q.image = IDQ;
					}

					if (ChildAnsNodes != null) {
						int j = 0;
						nm.question4.q.answers = new TriviaQuizGame.Types.Answer2[ChildAnsNodes.ChildNodes.Count];
						for(int k=0;k<nm.question4.q.answers.Length;k++){
							nm.question4.q.answers [k] = new TriviaQuizGame.Types.Answer2 ();
						}

						foreach (XmlNode chnodea in ChildAnsNodes.ChildNodes)
						{  
							if (chnodea.Name == "Answer")
							{
								nm.question4.q.answers[j].answer = chnodea.InnerText;

								if (chnodea.Attributes.GetNamedItem ("correct") != null) {
									nm.question4.q.answers[j].isCorrect = bool.Parse (chnodea.Attributes.GetNamedItem ("correct").InnerText);
								}

								if (chnodea.Attributes.GetNamedItem ("image") != null) {
									nm.question4.q.answers[j].image = chnodea.Attributes.GetNamedItem ("image").InnerText;
								}
							}
							j++;
						}
					}
				
				} else if (nm.question5.idQ == IDQ) {
					nm.question5.q.question = question;
					nm.question5.q.followup = followup;
					nm.question5.q.bonus = Bonus;
					nm.question5.q.time = Time;
					nm.question5.q.idQ = IDQ;
					nm.question5.q.age = Age;
					nm.question5.q.level = Level;
					nm.question5.q.type = Type;
					if (Type != 5) {
						nm.question5.q.image = IDQ;
					}

					if (ChildAnsNodes != null) {
						int j = 0;
						nm.question5.q.answers = new TriviaQuizGame.Types.Answer2[ChildAnsNodes.ChildNodes.Count];
						for(int k=0;k<nm.question5.q.answers.Length;k++){
							nm.question5.q.answers [k] = new TriviaQuizGame.Types.Answer2 ();
						}

						foreach (XmlNode chnodea in ChildAnsNodes.ChildNodes)
						{  
							if (chnodea.Name == "Answer")
							{
								nm.question5.q.answers[j].answer = chnodea.InnerText;

								if (chnodea.Attributes.GetNamedItem ("correct") != null) {
									nm.question5.q.answers[j].isCorrect = bool.Parse (chnodea.Attributes.GetNamedItem ("correct").InnerText);
								}

								if (chnodea.Attributes.GetNamedItem ("image") != null) {
									nm.question5.q.answers[j].image = chnodea.Attributes.GetNamedItem ("image").InnerText;
								}
							}
							j++;
						}
					}
				}
			}

			// A new match id is added and inserted into the not-finished list. For a known id, the
			// message counters, last-message time and message array are copied from the stored
			// match first, so replacing it keeps the chat state.
			if (!OnlineGameControl.Matches.ContainsKey (e.data ["IDM"].str)) {
				OnlineGameControl.Matches.Add (e.data ["IDM"].str, nm);
				GetComponent<MatchManager> ().insertToNotEnds (nm);
			} else {
				nm.newMessage = OnlineGameControl.Matches[e.data ["IDM"].str].newMessage;
				nm.newMessageD = OnlineGameControl.Matches[e.data ["IDM"].str].newMessageD;
				nm.dtlastMessage = OnlineGameControl.Matches[e.data ["IDM"].str].dtlastMessage;
				nm.messages = OnlineGameControl.Matches[e.data ["IDM"].str].messages;

				OnlineGameControl.Matches [e.data ["IDM"].str] = nm;
				GetComponent<MatchManager> ().ReadMatch ();
			}
			// User data is saved after either branch, so the updated Matches dictionary is
			// included.
			coiGem.saveUserDataOnline();
			if (showMatchch == 1) {//پردازش مستقیمی که پیام می دهیم
				// The displayed match is swapped for the rebuilt one only when its id equals this
				// event's id. Then the search view is hidden and the match is shown again.
				if (OnlineGameControl.curMatch.idm == e.data ["IDM"].str) {
					OnlineGameControl.curMatch = nm;
					searchGame.SetActive (false);
					showMatch ();
				}
			}
		}
	}
//end class
