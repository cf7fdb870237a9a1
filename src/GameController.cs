/// <summary>
/// A singleton component, reached through Singleton's Instance lookup, holding only
/// rateUsLimitCount.
/// </summary>
public class GameController : Singleton<GameController>
{
    public int rateUsLimitCount;
}
