using UnityEngine;

namespace TriviaQuizGame.Types
{
    /// <summary>
    /// A question of the offline quiz; the Bluetooth question screen only declares arrays of it.
    /// </summary>
    [System.Serializable]
    public class Question
    {
    }

    /// <summary>
    /// One question of an online match, from the bundled question file or from the server. An
    /// idQ of "--" means its content is not loaded yet. Type 5 has no picture; otherwise image
    /// names the picture.
    /// </summary>
    [System.Serializable]
    public class Question2
    {
        public string idQ;
        public string question;
        public string followup = "";
        public string image;
        public int bonus;
        public float time;
        public int age;
        public int level;
        public int type;
        public Answer2[] answers = new Answer2[0];
    }

    [System.Serializable]
    public class Answer2
    {
        public string answer;
        public bool isCorrect;
        public string image;
    }

    /// <summary>
    /// Reads a quiz from a file or address for the offline quiz; the Bluetooth screen only keeps a
    /// field of it.
    /// </summary>
    public class TQGDynamicXML : MonoBehaviour
    {
    }
}
