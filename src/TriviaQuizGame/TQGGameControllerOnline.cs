using UnityEngine;

namespace TriviaQuizGame
{
    /// <summary>
    /// The online match's gameplay, on the first child of MenuOnline.gameplay_obj.
    /// </summary>
    public class TQGGameControllerOnline : MonoBehaviour
    {
        public void startMatch()
        {
        }
    }
}
