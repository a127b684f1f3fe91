/// <summary>
/// Common_UserControls_accrodionMenu 控制項。
/// </summary>
public partial class Common_UserControls_accrodionMenu {
    
    /// <summary>
    /// accordion1 控制項。
    /// </summary>
    protected global::ASP.common_jquerycontrols_accordion_ascx accordion1;
}
