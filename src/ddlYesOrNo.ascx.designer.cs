public partial class Common_UserControls_ddlYesOrNo {
    protected global::System.Web.UI.WebControls.DropDownList ddlControl;
}
