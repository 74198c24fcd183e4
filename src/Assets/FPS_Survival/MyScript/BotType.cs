/// <summary>
/// Animal bot kinds; their int values index the player's kill counters.
/// </summary>
public enum BotType
{
    Boar,
    Wolf,
    Fish
}
