public partial class Common_UserControls_ajaxCallback {
    
    /// <summary>
    /// form1 控制項。
    /// </summary>
    /// <remarks>
    /// 自動產生的欄位。
    /// 若要進行修改，請將欄位宣告從設計工具檔移至程式碼後置檔。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
