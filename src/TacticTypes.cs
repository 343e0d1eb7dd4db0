/// <summary>
/// The player's two orders for the army; GameModel starts on Defend.
/// </summary>
public enum TacticTypes
{
    Attack,
    Defend
}
