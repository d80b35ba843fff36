/// <summary>
/// The career stars of the team member whose profile is shown.
/// </summary>
public class TeamMemberCareerRecordMgr : CareerRecordMgr
{
    private static TeamMemberCareerRecordMgr _inst;

    public static new TeamMemberCareerRecordMgr Inst
    {
        get { return _inst ?? (_inst = new TeamMemberCareerRecordMgr()); }
    }
}
