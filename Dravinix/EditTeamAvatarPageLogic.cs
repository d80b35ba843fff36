/*
 * Binds a new EditTeamAvatarModel to the view, and on each bring-in loads the "TeamAvatar" code
 * from the parameters, then calls UpdateIndex so the index labels match.
 */
using System.Collections;

public class EditTeamAvatarPageLogic : BasePage
{
    private EditTeamAvatarModel model;
    private void Awake()
    {
        this.model = new EditTeamAvatarModel();
        base.View.SetContext(this.model);
    }
    public override void OnCreate(Hashtable param)
    {
        this.model.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("TeamAvatarTitle");
    }
    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        string teamAvatar = (string)param["TeamAvatar"];
        this.model.TeamAvatar = teamAvatar;
        this.model.UpdateIndex();
    }
}
