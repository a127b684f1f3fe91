/*
 * Pairs a member text box with a magnifier image that opens a member-search dialog. Page_Load sets
 * the image source and, when the control is disabled, locks the box and hides the image on the
 * first request. SetSelectMemberScript returns a script block that runs on document ready. It tags
 * the box with cName/chkEmpty attributes and binds the image's click to newPageDialog. The dialog
 * URL passes the box's client ID as elementid.
 */
#region Using

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

#endregion

public class Common_UserControls_selectMember : System.Web.UI.UserControl
{
    protected TextBox txtMember;
    protected HtmlImage imgBrowseMember;

    private bool _bEnable = true;
    private string _cName = "";
    private bool _chkEmpty;

    public string cName
    {
        get { return _cName; }
        set { _cName = value; }
    }
    public bool chkEmpty
    {
        get { return _chkEmpty; }
        set { _chkEmpty = value; }
    }
    public string Value
    {
        get { return txtMember.Text; }
        set { txtMember.Text = value; }
    }
    /// <summary>
    /// The getter reads the text box, while the setter only stores a flag that Page_Load applies on
    /// the first request, so it must be set before load.
    /// </summary>
    public bool Enabled
    {
        get { return txtMember.Enabled; }
        set { _bEnable = value; }
    }

    #region 事件

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            imgBrowseMember.Src = ProjSettings.ResoveURL("Data/Images/16/magnifier.png", this.Page);
            if (!_bEnable)
            {
                txtMember.Enabled = false;
                imgBrowseMember.Visible = false;
            }
        }
    }

    protected string SetSelectMemberScript()
    {
        // The host page must derive from ProjBasePage; otherwise projBase is null and the
        // UrlEncode calls below throw.
        ProjBasePage projBase = this.Page as ProjBasePage;
        //目的:將指定element的內容值傳出去
        string sURL = ProjSettings.ResoveURL(string.Format("Modules/Main/ShowModalDialog.aspx?url={0}&scroll=no",
          projBase.UrlEncode(ProjSettings.ResoveURL(string.Format("Modules/Main/dw/SelectMember.aspx?elementid={0}", projBase.UrlEncode(txtMember.ClientID)), this.Page))), this.Page);

        System.Text.StringBuilder sbScript = new System.Text.StringBuilder(512);
        sbScript.AppendLine("<script type='text/javascript'>");
        sbScript.AppendLine("    $(document).ready(function() {");

        // Attributes are added on the client instead of on the server control, and only when set:
        // a nonempty cName and chkEmpty only when true.
        if (_cName != "")
            sbScript.AppendLine("    \t\t$('#" + this.txtMember.ClientID + "').attr('cName','" + _cName + "');");
        if (_chkEmpty)
            sbScript.AppendLine("    \t\t$('#" + this.txtMember.ClientID + "').attr('chkEmpty','" + _chkEmpty.ToString().ToLower() + "');");

        sbScript.AppendLine("    \t\t$('#" + this.imgBrowseMember.ClientID + "').click(function(){");

        sbScript.AppendLine("    \t\t    newPageDialog(\"searchMemberDialog\",\"尋找人員\",\"" + sURL + "\",\"400\" ,\"435\" );");

        sbScript.AppendLine("    \t\t});");
        sbScript.AppendLine("    });");
        sbScript.AppendLine("</script>");
        return sbScript.ToString();
    }
    #endregion
}
