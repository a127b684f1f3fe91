public partial class Common_UserControls_selectFiles {
    protected global::System.Web.UI.HtmlControls.HtmlImage imgBrowseFiles;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divFileList;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidFileSn;
}
