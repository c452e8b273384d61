/// <summary>
/// Names of the page prefabs that UIManager loads from Resources/View and also uses as its page
/// keys.
/// </summary>
public class PageActor
{
    public static string MainPage = "ChooseMode";
    public static string Teach = "ChooseWordsView";
    public static string GetResult = "GetResultView";
    public static string Balance = "BalanceView";
    public static string Challenge = "ChallengeView";
}
