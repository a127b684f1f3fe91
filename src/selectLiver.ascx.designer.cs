public partial class Common_UserControls_selectLiver {
    protected global::System.Web.UI.WebControls.TextBox txtLiver;
    
    protected global::System.Web.UI.HtmlControls.HtmlImage imgBrowseLiver;
}
