/*
 * Drives the team form page. Awake binds a new EditTeamModel and replaces its requirement list
 * with 0 to 100000 in steps of 100, 1001 entries. OnCreate loads the current team data from
 * TeamManager and turns the stored requirement into a list position. OnBringIn sets the name and
 * its editability from team membership and takes any avatar code returned by the avatar popup.
 */
using System.Collections;

public class EditTeamPageLogic : BasePage
{
    private EditTeamModel editTeamModel;
    private void Awake()
    {
        this.editTeamModel = new EditTeamModel();
        base.View.SetContext(this.editTeamModel);
        editTeamModel.teamRequireList.Clear();
        for (int i = 0; i <= 100000; i += 100)
        {
            editTeamModel.teamRequireList.Add(i);
        }
    }
    public override void OnCreate(Hashtable param)
    {
        this.editTeamModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EditTeamTitle");
        this.editTeamModel.TeamDesc = Singleton<TeamManager>.inst.TeamDesc;
        this.editTeamModel.TeamAvatar = Singleton<TeamManager>.inst.TeamAvatar;
        // Converts the stored requirement into its list position; a requirement of 300 gives index
        // 3.
        this.editTeamModel.TeamRequireValue = this.editTeamModel.teamRequireList.IndexOf(Singleton<TeamManager>.inst.TeamRequire);
        this.editTeamModel.TeamTypeValue = (int)Singleton<TeamManager>.inst.TeamType;
        this.editTeamModel.UpdateTeamTypeValue();
        this.editTeamModel.UpdateTeamRequireValue();
        this.editTeamModel.CreateTeamGold = DataMgrSingleton<GameEtcCfgMgr>.Inst.CreateTeamGold;
    }
    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        if (Singleton<TeamManager>.inst.IsInTeam)
        {
            this.editTeamModel.TeamName = Singleton<TeamManager>.inst.TeamName;
        }
        // The name is editable only while the player has no team, which is the create case.
        this.editTeamModel.TeamNameModifiable = Singleton<TeamManager>.inst.IsInTeam == false;
        // The key is present when returning from the avatar popup, whose OnTapEditIcon passes the
        // chosen code.
        if (param.ContainsKey("TeamAvatar") == true)
        {
            string teamAvatar = (string)param["TeamAvatar"];
            this.editTeamModel.TeamAvatar = teamAvatar;
        }
    }
    public override void OnFinishDismiss(Hashtable param)
    {
        base.OnFinishDismiss(param);
        UICamera.TriggerOnScreenResize();
    }
}
