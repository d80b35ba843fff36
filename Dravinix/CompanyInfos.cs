using UnityEngine;

[CreateAssetMenu(fileName = "CompanyInfos.asset", menuName = "CompanyInfos", order = 2100)]
public class CompanyInfos : ScriptableObject
{
    /// <summary>
    /// The fields are private but serialized, so they can be edited in the asset yet are only read
    /// through the language-aware properties.
    /// </summary>
    [SerializeField]
    private string PermissionInfo_CH = "http://legal-cn.example/Public/Home/images/permission.html";
    [SerializeField]
    private string PermissionInfo_EN = "http://legal.example/V3/permission.html";
    [SerializeField]
    private string AgreementInfo_CH = "http://legal-cn.example/Public/Home/images/agreement.html";
    [SerializeField]
    private string AgreementInfo_EN = "http://legal.example/V3/service.html";
    [SerializeField]
    private string PolicyInfo_CH = "http://legal-cn.example/Public/Home/images/policy.html";
    [SerializeField]
    private string PolicyInfo_EN = "http://legal.example/V3/policy.html";

    public string CopyrightInfo = "抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活。\n湘网文 [2016]2687-045号    文网游备字 [2016]Ｍ-SLG 4608号    新广出审 [2017]1795号\n出版物号：ISBN 978-7-7979-5306-1    著作权人：示例信息技术有限公司    出版单位：示例出版科技有限公司";

    public string PermissionInfoUrl
    {
        get
        {
            // Any language for which the check returns false, not just English, gets the _EN
            // address.
            return LanguageManager.IsChineseSimplified() ? PermissionInfo_CH : PermissionInfo_EN;
        }
    }
    public string AgreementInfoUrl
    {
        get
        {
            return LanguageManager.IsChineseSimplified() ? AgreementInfo_CH : AgreementInfo_EN;
        }
    }
    public string PolicyInfoUrl
    {
        get
        {
            return LanguageManager.IsChineseSimplified() ? PolicyInfo_CH : PolicyInfo_EN;
        }
    }
}
