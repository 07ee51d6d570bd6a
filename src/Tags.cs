/// <summary>
/// Holds the GameController and ActionList tag name strings.
/// </summary>
public class Tags
{
        public static string GameController = "GameController";
        public static string ActionList = "ActionList";
}
