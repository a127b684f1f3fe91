public partial class Common_UserControls_btnCrystalReport {
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnCrystalReport;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidParam;
}
