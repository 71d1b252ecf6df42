namespace TriviaQuizGame
{
    /// <summary>
    /// The offline quiz screen, on "GameControllerImageAnswers". Its store answers (a failed or
    /// a paid purchase) are the main menu's.
    /// </summary>
    public class TQGGameController : Menu
    {
    }
}
