/// <summary>
/// Team titles valued 0 to 4, running from TITLE_NULL up to TITLE_COMMANDER.
/// </summary>
public enum TeamTitleEnum
{
    TITLE_NULL,
    TITLE_TEAMMATE,
    TITLE_OFFICER,
    TITLE_DEPUTYCOMMANDER,
    TITLE_COMMANDER,
}
