/// <summary>
/// Person kinds with implicit values 0 to 2, where realyPerson is the default and AI is 2.
/// </summary>
public enum PersonType
{
    realyPerson,
    virtualPerson,
    AI
}
