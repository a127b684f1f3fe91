using System;

public partial class Common_UserControls_ajaxCallback : System.Web.UI.Page
{
    #region CallBack事件
    protected void Page_Load(object sender, EventArgs e)
    {
        // _演算法CallBack傳回值_(業務邏輯層使用(例如BLL))
        string str回傳值 = "";

        // The response body is this fixed string, written before the page markup.
        str回傳值 = "123";

        Response.Write(str回傳值);
    }
    #endregion
}
