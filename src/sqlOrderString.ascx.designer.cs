public partial class Common_UserControls_sqlOrderString {
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidColumn;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidColumnName;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidOrder;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidOldText;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidNewText;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidColor;
    
    protected global::System.Web.UI.WebControls.Literal ltrHtml;
}
