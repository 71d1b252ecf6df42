/*
 * Fills the online match screen from OnlineGameControl.curMatch, the match record it shares with
 * the rest of the menu. The screen is driven by the gamesObjects array, where each element is a
 * fixed UI branch reached through hard-coded child indices. showMatch first draws the opponent
 * header, the friend button and the unread-message badge. It then uses the match's done code to
 * choose which per-question rows, result panel and action button to show. When done is 0, it also
 * asks getQuestionServer for the first question that has not been loaded yet, so calling it
 * repeatedly walks through the five questions one at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Networking;

public partial class MenuOnline : MonoBehaviour
{

    /// <summary>
    /// Redraws the whole match view from curMatch each time it runs, so it can be called again
    /// after any field of the match changes. It does nothing when curMatch.idm is null. Every path
    /// is addressed by child position: if the scene hierarchy under gamesObjects is reordered, or a
    /// branch has fewer children than an index used here, the wrong objects are toggled or GetChild
    /// fails at runtime.
    /// </summary>
    public void showMatch()
    {

        // A null match id is the only guard; the rest of the method reads curMatch and its
        // question1..question5 fields without further checks.
        if (OnlineGameControl.curMatch.idm != null)
        {

            // Marks in shared state that the match view is now the open screen; other code of this
            // class reads showMatchch.
            showMatchch = 1;


            // While chat is active, gamesObjects[1] and gamesObjects[2] keep their current
            // visibility so an open chat panel is not closed. Otherwise the match details panel is
            // shown and gamesObjects[2] is hidden.
            if (!chatActive)
            {
                gamesObjects[1].gameObject.SetActive(true);

                gamesObjects[2].gameObject.SetActive(false);
            }

            // gamesObjects[4] is switched on here and then switched off again near the end unless
            // a question request is started, so it stays visible only while getQuestionServer has
            // been called in this pass.
            gameChat_obj.SetActive(true);
            gamesObjects[4].gameObject.SetActive(true);


            // The sprite path is built from the opponent's avatar code; for example, avatarP2 "12"
            // loads "Avatar/12". Resources.Load returns null when no sprite exists at that path,
            // which leaves the Image with no sprite.
            gamesObjects[0].GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Avatar/" + OnlineGameControl.curMatch.avatarP2);
            gamesObjects[0].GetChild(3).GetComponent<Text>().text = Fa.faConvert3(OnlineGameControl.curMatch.usernameP2);


            // Child 4 of the header is shown only for an opponent whose vipP2 flag is set, and
            // hidden otherwise, so a header reused from an earlier match does not keep the marker.
            if (OnlineGameControl.curMatch.vipP2)
            {
                gamesObjects[0].GetChild(4).gameObject.SetActive(true);

            }
            else
            {
                gamesObjects[0].GetChild(4).gameObject.SetActive(false);

            }


            
            // An avatar code of "0" hides both the add-friend button (gamesObjects[3]) and the
            // unread-message badge, and skips the friend lookup and message count entirely.
            if (OnlineGameControl.curMatch.avatarP2 == "0")
            {
                gamesObjects[3].gameObject.SetActive(false);
                gamesObjects[1].GetChild(1).GetChild(1).gameObject.SetActive(false);


            }
            else
            {
                // The add-friend button is hidden when the opponent's username is already a key in
                // Freinds or in myreqFreinds. The lookup uses the exact username string, so it
                // only matches when the keys were stored with the same spelling and case.
                if (OnlineGameControl.Freinds.ContainsKey(OnlineGameControl.curMatch.usernameP2) || OnlineGameControl.myreqFreinds.ContainsKey(OnlineGameControl.curMatch.usernameP2))
                {

                    gamesObjects[3].gameObject.SetActive(false);
                }
                else
                {

                    gamesObjects[3].gameObject.SetActive(true);
                }

                // The badge is shown only for a positive newMessage count and shows that count as
                // text; for example, 3 unread messages shows "3". A count of 0 or below hides the
                // badge.
                if (OnlineGameControl.curMatch.newMessage > 0)
                {
                    gamesObjects[1].GetChild(1).GetChild(1).gameObject.SetActive(true);
                    gamesObjects[1].GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.newMessage.ToString();
                }
                else
                {
                    gamesObjects[1].GetChild(1).GetChild(1).gameObject.SetActive(false);


                }
            }


            // The done code selects one of four layouts. Columns gamesObjects[1] child 4 and child
            // 5 hold five question rows each, for the local player and the opponent. Child 7 is
            // the result area and child 6 holds five mutually exclusive action buttons. A done
            // value other than 0 to 3 matches no case, so those parts keep whatever the previous
            // call left.
            switch (OnlineGameControl.curMatch.done)
            {

                // Layout for done 0: every question row in both columns shows its child 1 instead
                // of its filled-in child 0. The result area shows its child 1, and only action
                // button 0 is visible.
                case 0:

                    // The bound of 5 matches the five question fields question1..question5; each
                    // column must have at least five rows.
                    for (int ii = 0; ii < 5; ii++)
                    {
                        gamesObjects[1].GetChild(4).GetChild(ii).GetChild(0).gameObject.SetActive(false);
                        gamesObjects[1].GetChild(4).GetChild(ii).GetChild(1).gameObject.SetActive(true);


                        gamesObjects[1].GetChild(5).GetChild(ii).GetChild(0).gameObject.SetActive(false);
                        gamesObjects[1].GetChild(5).GetChild(ii).GetChild(1).gameObject.SetActive(true);
                    }


                    // Child 0 of the result area holds the score details filled in case 1, so it
                    // is hidden here.
                    gamesObjects[1].GetChild(7).GetChild(0).gameObject.SetActive(false);
                    gamesObjects[1].GetChild(7).GetChild(1).gameObject.SetActive(true);




                    // Exactly one of the five action buttons is left active in each case. Any new
                    // case must set all five, or a button from the previously shown match can stay
                    // visible.
                    gamesObjects[1].GetChild(6).GetChild(0).gameObject.SetActive(true);
                    gamesObjects[1].GetChild(6).GetChild(1).gameObject.SetActive(false);
                    gamesObjects[1].GetChild(6).GetChild(2).gameObject.SetActive(false);
                    gamesObjects[1].GetChild(6).GetChild(3).gameObject.SetActive(false);
                    gamesObjects[1].GetChild(6).GetChild(4).gameObject.SetActive(false);


                    break;

                // Layout for done 1: the result area is filled with both players' coin and cup
                // values, and every row in both columns shows its filled-in child 0 with the time,
                // coin value and answer marker.
                case 1:

                    gamesObjects[1].GetChild(7).GetChild(1).gameObject.SetActive(false);
                    gamesObjects[1].GetChild(7).GetChild(0).gameObject.SetActive(true);

                    // Children 2 and 6 of the result panel take the local player's coinCalc and
                    // cupCalc, while children 4 and 8 below take the opponent's values.
                    gamesObjects[1].GetChild(7).GetChild(0).GetChild(2).GetComponent<Text>().text = OnlineGameControl.curMatch.coinCalc.ToString();
                    gamesObjects[1].GetChild(7).GetChild(0).GetChild(6).GetComponent<Text>().text = OnlineGameControl.curMatch.cupCalc.ToString();
                    // The header text depends on whether the match winner string equals the
                    // logged-in username exactly. Any other value, including a draw marker or an
                    // empty winner, falls to the second text.
                    if (OnlineGameControl.curMatch.winner == OnlineGameControl.username)
                    {
                        gamesObjects[1].GetChild(7).GetChild(0).GetChild(0).GetComponent<Text>().text = Fa.faConvert3("بردی");

                    }
                    else
                    {
                        gamesObjects[1].GetChild(7).GetChild(0).GetChild(0).GetComponent<Text>().text = Fa.faConvert3("باختی");

                    }

                    // Opponent values go into children 4 and 8, mirroring children 2 and 6 used
                    // for the local player above.
                    gamesObjects[1].GetChild(7).GetChild(0).GetChild(4).GetComponent<Text>().text = OnlineGameControl.curMatch.coinCalcP2.ToString();
                    gamesObjects[1].GetChild(7).GetChild(0).GetChild(8).GetComponent<Text>().text = OnlineGameControl.curMatch.cupCalcP2.ToString();



                    // The action button is chosen by checking myreqMatch before requestMatch. If
                    // the opponent's name is in both dictionaries, button 3 wins and button 4 is
                    // never shown.
                    if (OnlineGameControl.myreqMatch.ContainsKey(OnlineGameControl.curMatch.usernameP2))
                    {

                        gamesObjects[1].GetChild(6).GetChild(0).gameObject.SetActive(false);
                        gamesObjects[1].GetChild(6).GetChild(1).gameObject.SetActive(false);
                        gamesObjects[1].GetChild(6).GetChild(2).gameObject.SetActive(false);
                        gamesObjects[1].GetChild(6).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(6).GetChild(4).gameObject.SetActive(false);


                    }
                    else
                    {


                        // Checked only when the opponent is not in myreqMatch; a match on
                        // requestMatch shows button 4.
                        if (OnlineGameControl.requestMatch.ContainsKey(OnlineGameControl.curMatch.usernameP2))
                        {

                            gamesObjects[1].GetChild(6).GetChild(0).gameObject.SetActive(false);
                            gamesObjects[1].GetChild(6).GetChild(1).gameObject.SetActive(false);
                            gamesObjects[1].GetChild(6).GetChild(2).gameObject.SetActive(false);
                            gamesObjects[1].GetChild(6).GetChild(3).gameObject.SetActive(false);
                            gamesObjects[1].GetChild(6).GetChild(4).gameObject.SetActive(true);

                        }
                        else
                        {
                            // With the opponent in neither dictionary, button 1 is shown.
                            gamesObjects[1].GetChild(6).GetChild(0).gameObject.SetActive(false);
                            gamesObjects[1].GetChild(6).GetChild(1).gameObject.SetActive(true);
                            gamesObjects[1].GetChild(6).GetChild(2).gameObject.SetActive(false);
                            gamesObjects[1].GetChild(6).GetChild(3).gameObject.SetActive(false);
                            gamesObjects[1].GetChild(6).GetChild(4).gameObject.SetActive(false);
                        }

                    }


                    // Switches each of the five rows in both columns to its filled-in child 0
                    // before the per-question values below are written into those rows.
                    for (int ii = 0; ii < 5; ii++)
                    {
                        gamesObjects[1].GetChild(4).GetChild(ii).GetChild(1).gameObject.SetActive(false);
                        gamesObjects[1].GetChild(4).GetChild(ii).GetChild(0).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(5).GetChild(ii).GetChild(1).gameObject.SetActive(false);
                        gamesObjects[1].GetChild(5).GetChild(ii).GetChild(0).gameObject.SetActive(true);
                    }


                    // Each row takes the same shape: child 0 receives getTimeString of the
                    // player's time, and the coin text sits at child 2 / child 1 / child 0. For
                    // question1 the local player's values go to row 0 of column 4; question2 goes
                    // to row 1, and so on up to question5 in row 4.
                    gamesObjects[1].GetChild(4).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question1.timeP1);
                    gamesObjects[1].GetChild(4).GetChild(0).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question1.coinP1.ToString();
                    // Only an answer value of exactly 1 shows marker child 2; every other value,
                    // including 0 or a negative code, shows marker child 3. The coin text is
                    // written inside child 2 even when child 2 ends up hidden.
                    if (OnlineGameControl.curMatch.question1.answerP1 == 1)
                    {
                        gamesObjects[1].GetChild(4).GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(0).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(4).GetChild(0).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }



                    // The opponent column (child 5) is filled the same way from the P2 fields of
                    // each question.
                    gamesObjects[1].GetChild(5).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question1.timeP2);
                    gamesObjects[1].GetChild(5).GetChild(0).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question1.coinP2.ToString();
                    if (OnlineGameControl.curMatch.question1.answerP2 == 1)
                    {
                        gamesObjects[1].GetChild(5).GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(5).GetChild(0).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(5).GetChild(0).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(5).GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }


                    // Row 1 in both columns shows question2, using the same time, coin and answer
                    // rule as row 0.
                    gamesObjects[1].GetChild(4).GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question2.timeP1);
                    gamesObjects[1].GetChild(4).GetChild(1).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question2.coinP1.ToString();
                    if (OnlineGameControl.curMatch.question2.answerP1 == 1)
                    {
                        gamesObjects[1].GetChild(4).GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(1).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(4).GetChild(1).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }



                    gamesObjects[1].GetChild(5).GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question2.timeP2);
                    gamesObjects[1].GetChild(5).GetChild(1).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question2.coinP2.ToString();
                    if (OnlineGameControl.curMatch.question2.answerP2 == 1)
                    {
                        gamesObjects[1].GetChild(5).GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(5).GetChild(1).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(5).GetChild(1).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(5).GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }


                    // Row 2 shows question3 for both players.
                    gamesObjects[1].GetChild(4).GetChild(2).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question3.timeP1);
                    gamesObjects[1].GetChild(4).GetChild(2).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question3.coinP1.ToString();
                    if (OnlineGameControl.curMatch.question3.answerP1 == 1)
                    {
                        gamesObjects[1].GetChild(4).GetChild(2).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(2).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(4).GetChild(2).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(2).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }



                    gamesObjects[1].GetChild(5).GetChild(2).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question3.timeP2);
                    gamesObjects[1].GetChild(5).GetChild(2).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question3.coinP2.ToString();
                    if (OnlineGameControl.curMatch.question3.answerP2 == 1)
                    {
                        gamesObjects[1].GetChild(5).GetChild(2).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(5).GetChild(2).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(5).GetChild(2).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(5).GetChild(2).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }


                    // Row 3 shows question4 for both players.
                    gamesObjects[1].GetChild(4).GetChild(3).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question4.timeP1);
                    gamesObjects[1].GetChild(4).GetChild(3).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question4.coinP1.ToString();
                    if (OnlineGameControl.curMatch.question4.answerP1 == 1)
                    {
                        gamesObjects[1].GetChild(4).GetChild(3).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(3).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(4).GetChild(3).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(3).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }


                    gamesObjects[1].GetChild(5).GetChild(3).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question4.timeP2);
                    gamesObjects[1].GetChild(5).GetChild(3).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question4.coinP2.ToString();
                    if (OnlineGameControl.curMatch.question4.answerP2 == 1)
                    {
                        gamesObjects[1].GetChild(5).GetChild(3).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(5).GetChild(3).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(5).GetChild(3).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(5).GetChild(3).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }

                    // Row 4 shows question5, the last of the five rows filled by the loop bound
                    // above.
                    gamesObjects[1].GetChild(4).GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question5.timeP1);
                    gamesObjects[1].GetChild(4).GetChild(4).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question5.coinP1.ToString();
                    if (OnlineGameControl.curMatch.question5.answerP1 == 1)
                    {
                        gamesObjects[1].GetChild(4).GetChild(4).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(4).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(4).GetChild(4).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(4).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }


                    // The opponent's question5 values complete column 5; after this every row in
                    // both columns holds current values.
                    gamesObjects[1].GetChild(5).GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question5.timeP2);
                    gamesObjects[1].GetChild(5).GetChild(4).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question5.coinP2.ToString();
                    if (OnlineGameControl.curMatch.question5.answerP2 == 1)
                    {
                        gamesObjects[1].GetChild(5).GetChild(4).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(5).GetChild(4).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(5).GetChild(4).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(5).GetChild(4).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }


                    // Case 1 leaves action buttons as chosen above and does not touch the result
                    // area's child 1, which was hidden at the start of this case.
                    break;

                // Layout for done 2 sets the same rows, result area and action button as done 0.
                // Since done is not 0, the question fetch further down is skipped.
                case 2:

                    for (int ii = 0; ii < 5; ii++)
                    {
                        gamesObjects[1].GetChild(4).GetChild(ii).GetChild(0).gameObject.SetActive(false);
                        gamesObjects[1].GetChild(4).GetChild(ii).GetChild(1).gameObject.SetActive(true);


                        gamesObjects[1].GetChild(5).GetChild(ii).GetChild(0).gameObject.SetActive(false);
                        gamesObjects[1].GetChild(5).GetChild(ii).GetChild(1).gameObject.SetActive(true);
                    }

                    gamesObjects[1].GetChild(7).GetChild(0).gameObject.SetActive(false);
                    gamesObjects[1].GetChild(7).GetChild(1).gameObject.SetActive(true);

                    gamesObjects[1].GetChild(6).GetChild(0).gameObject.SetActive(true);
                    gamesObjects[1].GetChild(6).GetChild(1).gameObject.SetActive(false);
                    gamesObjects[1].GetChild(6).GetChild(2).gameObject.SetActive(false);
                    gamesObjects[1].GetChild(6).GetChild(3).gameObject.SetActive(false);
                    gamesObjects[1].GetChild(6).GetChild(4).gameObject.SetActive(false);
                    break;

                // Layout for done 3: the local player's column shows filled-in rows while the
                // opponent's column keeps child 1 in every row, so only the local player's times,
                // coins and answers are shown.
                case 3:

                    // Column 4 and column 5 are set in opposite states inside the same loop;
                    // changing one line here changes which player's results become visible.
                    for (int ii = 0; ii < 5; ii++)
                    {
                        gamesObjects[1].GetChild(4).GetChild(ii).GetChild(1).gameObject.SetActive(false);
                        gamesObjects[1].GetChild(4).GetChild(ii).GetChild(0).gameObject.SetActive(true);

                        gamesObjects[1].GetChild(5).GetChild(ii).GetChild(0).gameObject.SetActive(false);
                        gamesObjects[1].GetChild(5).GetChild(ii).GetChild(1).gameObject.SetActive(true);
                    }




                    // Only the P1 fields of each question are read in this case; the P2 fields are
                    // not written, so hidden opponent rows keep older text.
                    gamesObjects[1].GetChild(4).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question1.timeP1);
                    gamesObjects[1].GetChild(4).GetChild(0).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question1.coinP1.ToString();
                    if (OnlineGameControl.curMatch.question1.answerP1 == 1)
                    {
                        gamesObjects[1].GetChild(4).GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(0).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(4).GetChild(0).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }


                    gamesObjects[1].GetChild(4).GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question2.timeP1);
                    gamesObjects[1].GetChild(4).GetChild(1).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question2.coinP1.ToString();
                    if (OnlineGameControl.curMatch.question2.answerP1 == 1)
                    {
                        gamesObjects[1].GetChild(4).GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(1).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(4).GetChild(1).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }


                    gamesObjects[1].GetChild(4).GetChild(2).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question3.timeP1);
                    gamesObjects[1].GetChild(4).GetChild(2).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question3.coinP1.ToString();
                    if (OnlineGameControl.curMatch.question3.answerP1 == 1)
                    {
                        gamesObjects[1].GetChild(4).GetChild(2).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(2).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(4).GetChild(2).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(2).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }



                    gamesObjects[1].GetChild(4).GetChild(3).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question4.timeP1);
                    gamesObjects[1].GetChild(4).GetChild(3).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question4.coinP1.ToString();
                    if (OnlineGameControl.curMatch.question4.answerP1 == 1)
                    {
                        gamesObjects[1].GetChild(4).GetChild(3).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(3).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(4).GetChild(3).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(3).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }




                    gamesObjects[1].GetChild(4).GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = getTimeString(OnlineGameControl.curMatch.question5.timeP1);
                    gamesObjects[1].GetChild(4).GetChild(4).GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.question5.coinP1.ToString();
                    if (OnlineGameControl.curMatch.question5.answerP1 == 1)
                    {
                        gamesObjects[1].GetChild(4).GetChild(4).GetChild(0).GetChild(2).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(4).GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        gamesObjects[1].GetChild(4).GetChild(4).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        gamesObjects[1].GetChild(4).GetChild(4).GetChild(0).GetChild(2).gameObject.SetActive(false);
                    }


                    // The score area stays on its child 1, because coin and cup results are filled
                    // only for done 1.
                    gamesObjects[1].GetChild(7).GetChild(0).gameObject.SetActive(false);
                    gamesObjects[1].GetChild(7).GetChild(1).gameObject.SetActive(true);

                    // Action button 2 is the single button shown for done 3.
                    gamesObjects[1].GetChild(6).GetChild(0).gameObject.SetActive(false);
                    gamesObjects[1].GetChild(6).GetChild(1).gameObject.SetActive(false);
                    gamesObjects[1].GetChild(6).GetChild(2).gameObject.SetActive(true);
                    gamesObjects[1].GetChild(6).GetChild(3).gameObject.SetActive(false);
                    gamesObjects[1].GetChild(6).GetChild(4).gameObject.SetActive(false);
                    break;


            }



            // The question fetch runs only for done 0. It checks questions in order 1 to 5 and
            // starts getQuestionServer for the first one whose loaded q.idQ equals "--". It passes
            // that question's idQ, the match id and its 1-based number. Only one request is made
            // per call, so later questions are asked for on later calls once earlier ones have a
            // different q.idQ.
            if (OnlineGameControl.curMatch.done == 0)
            {
                // question1.q must be non-null here, as must each later q reached by the chain;
                // the code reads q.idQ without a null check.
                if (OnlineGameControl.curMatch.question1.q.idQ == "--")
                {
                    getQuestionServer(OnlineGameControl.curMatch.question1.idQ, OnlineGameControl.curMatch.idm, 1);
                }
                else
                {
                    if (OnlineGameControl.curMatch.question2.q.idQ == "--")
                    {
                        // Reached only when question1 is loaded; asks for question2 with number 2.
                        getQuestionServer(OnlineGameControl.curMatch.question2.idQ, OnlineGameControl.curMatch.idm, 2);
                    }
                    else
                    {
                        if (OnlineGameControl.curMatch.question3.q.idQ == "--")
                        {
                            // Reached only when questions 1 and 2 are loaded; asks for question3.
                            getQuestionServer(OnlineGameControl.curMatch.question3.idQ, OnlineGameControl.curMatch.idm, 3);
                        }
                        else
                        {
                            if (OnlineGameControl.curMatch.question4.q.idQ == "--")
                            {
                                // Reached only when questions 1 to 3 are loaded; asks for
                                // question4.
                                getQuestionServer(OnlineGameControl.curMatch.question4.idQ, OnlineGameControl.curMatch.idm, 4);

                            }
                            else
                            {
                                if (OnlineGameControl.curMatch.question5.q.idQ == "--")
                                {
                                    // Reached only when questions 1 to 4 are loaded; asks for the
                                    // last question, number 5.
                                    getQuestionServer(OnlineGameControl.curMatch.question5.idQ, OnlineGameControl.curMatch.idm, 5);


                                }
                                else
                                {
                                    // All five questions already have a q.idQ other than "--", so
                                    // no request is made and gamesObjects[4] is hidden again.
                                    gamesObjects[4].gameObject.SetActive(false);

                                }

                            }
                        }
                    }
                }
            }
            else
            {
                // For any done code other than 0, no question is requested and gamesObjects[4],
                // switched on earlier in this method, is hidden.
                gamesObjects[4].gameObject.SetActive(false);

            }
        }

    }

}
