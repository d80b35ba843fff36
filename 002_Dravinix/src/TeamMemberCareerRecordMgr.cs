public class TeamMemberCareerRecordMgr
{
}
