/// <summary>
/// Marks the battle logic classes (GameLogic and its modes).
/// </summary>
public interface IGameLogic
{
}
