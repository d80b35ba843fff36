/*
 * A page that builds its own MonthlyRewardModel in Awake, links the model back to itself so the
 * model can hide it, and binds the model as the view context.
 */
using System.Collections;
using UnityEngine;

public class MonthlyRewardPageLogic : BasePage
{
    private MonthlyRewardModel monthlyRewardModel;

    private void Awake()
    {
        monthlyRewardModel = new MonthlyRewardModel();
        monthlyRewardModel.basePage = this;
        View.SetContext(monthlyRewardModel);
    }

    public override void OnCreate(Hashtable param)
    {

    }
}
