using System;
using UnityEngine;
using UnityEngine.UI;
using TriviaQuizGame.Types;

namespace TriviaQuizGame
{
    /// <summary>
    /// The online match's gameplay, on the first child of MenuOnline.gameplay_obj. It asks the five
    /// questions of OnlineGameControl.curMatch in order, each against its own time, writes the
    /// player's answer (1 right, 0 wrong or out of time), time and coins into the match, and then
    /// hands the match to MenuOnline.saveResultGame.
    /// </summary>
    public class TQGGameControllerOnline : MonoBehaviour
    {
        [Tooltip("The object that displays the current question")]
        public Text questionText;

        [Tooltip("The answer buttons; button i calls answer(i)")]
        public Button[] answerButtons;

        [Tooltip("The texts of the answers, one per answer button")]
        public Text[] answerTexts;

        [Tooltip("The seconds left for the current question")]
        public Text timerText;

        internal float timeLeft; // how many seconds are left for the current question
        internal bool timerRunning; // a question is being asked
        internal int currentQuestion; // 0 to 4
        private questionAnswer[] matchQuestions;

        public void startMatch()
        {
            Match m = OnlineGameControl.curMatch;
            matchQuestions = new questionAnswer[] { m.question1, m.question2, m.question3, m.question4, m.question5 };
            currentQuestion = 0;
            askQuestion();
        }

        void askQuestion()
        {
            Question2 q = matchQuestions[currentQuestion].q;
            questionText.text = Fa.faConvert3(q.question);
            // Only as many buttons as the question has answers are shown.
            for (int i = 0; i < answerButtons.Length; i++)
            {
                answerButtons[i].gameObject.SetActive(i < q.answers.Length);
                if (i < q.answers.Length)
                    answerTexts[i].text = Fa.faConvert3(q.answers[i].answer);
            }
            timeLeft = q.time;
            timerText.text = Fa.faConvertnum(((int)Math.Ceiling(timeLeft)).ToString());
            timerRunning = true;
        }

        void Update()
        {
            if (!timerRunning)
                return;
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                // Out of time counts as a wrong answer that took the whole time.
                timeLeft = 0;
                endQuestion(0);
            }
            else
                timerText.text = Fa.faConvertnum(((int)Math.Ceiling(timeLeft)).ToString());
        }

        /// <summary>The answer buttons: index is the answer's place in the current question.</summary>
        public void answer(int index)
        {
            if (!timerRunning)
                return;
            endQuestion(matchQuestions[currentQuestion].q.answers[index].isCorrect ? 1 : 0);
        }

        void endQuestion(int right)
        {
            timerRunning = false;
            questionAnswer qa = matchQuestions[currentQuestion];
            qa.answerP1 = right;
            qa.timeP1 = qa.q.time - timeLeft;
            qa.coinP1 = right == 1 ? qa.q.bonus : 0;
            currentQuestion++;
            if (currentQuestion < matchQuestions.Length)
                askQuestion();
            else
                GameObject.Find("Main Camera").GetComponent<MenuOnline>().saveResultGame();
        }
    }
}
