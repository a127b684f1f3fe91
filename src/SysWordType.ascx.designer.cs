public partial class Common_UserControls_ddlWordType {
    protected global::System.Web.UI.WebControls.DropDownList ddlControl;
}
