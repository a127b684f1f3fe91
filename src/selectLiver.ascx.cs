/*
 * Drives a textbox plus a magnifier image that opens a resident-search dialog for filling it in.
 * On the first request Page_Load points the image at its icon and, if Enabled was set false,
 * disables the textbox and hides the image. SetSelectLiverScript emits a ready handler that may
 * put cName and chkEmpty attributes on the textbox. The handler also binds the image click to
 * newPageDialog, loading SelectLiver.aspx through ShowModalDialog.aspx with the textbox's client
 * ID as elementid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

public partial class Common_UserControls_selectLiver : System.Web.UI.UserControl
{

    /// <summary>
    /// 關注事項，預設值為空字串則不需顯示
    /// </summary>
    public string cName
    {
        set
        {
            _cName = value;
        }
        get
        {
            return _cName;
        }
    }



    /// <summary>
    /// 是否字串為空
    /// </summary>
    public bool chkEmpty
    {
        set
        {
            _chkEmpty = value;
        }
        get
        {
            return _chkEmpty;
        }
    }

    /// <summary>
    /// Holds the requested state until Page_Load applies it; the Enabled getter reads the textbox,
    /// so it reflects the setting only after the first-request Page_Load.
    /// </summary>
    private bool _bEnable=true;

    private bool _chkEmpty = false;

    private string _cName = "";

    /// <summary>
    /// 住民姓名
    /// </summary>
    public string Value
    {
        // Reads and writes the textbox text directly, so no separate field is kept.
        set
        {
            txtLiver.Text = value;
        }
        get
        {
            return txtLiver.Text;
        }
    }


    /// <summary>
    /// 是否啟動
    /// </summary>
    public bool Enabled
    {
        set
        {
            _bEnable = value;
        }
        get
        {
            return txtLiver.Enabled;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The icon path and disabled state are applied only on the first request.
        if (!this.IsPostBack)
        {           
            imgBrowseLiver.Src = ProjSettings.ResoveURL("Data/Images/16/magnifier.png", this.Page);
            if (!_bEnable)
            {
                txtLiver.Enabled = false;
                imgBrowseLiver.Visible = false;
            }
        }

    }

    /// <summary>
    /// 住民查詢JS
    /// </summary>
    protected string SetSelectLiverScript()
    {
        ProjBasePage page = this.Page as ProjBasePage;
        // Nests two URLs: SelectLiver.aspx with the encoded textbox ID is resolved, then encoded
        // again as the url parameter of ShowModalDialog.aspx with scroll=no.
        string source = ProjSettings.ResoveURL(string.Format("Modules/Main/ShowModalDialog.aspx?url={0}&scroll=no", page.UrlEncode(ProjSettings.ResoveURL(string.Format("Modules/Main/dw/SelectLiver.aspx?elementid={0}", page.UrlEncode(this.txtLiver.ClientID)), this.Page))), this.Page);

        StringBuilder sb = new StringBuilder(512);
        sb.AppendLine("<script type='text/javascript'>");
        sb.AppendLine("    $(document).ready(function() {");
        //新增cName跟chkEmpty設定
        if (_cName!="")
            sb.AppendLine("    \t\t$('#" + txtLiver.ClientID + "').attr('cName','" + _cName + "');");
        // Like cName above, which is written only when non-empty, chkEmpty is written only when
        // true, as "true"; false leaves the attribute off.
        if (_chkEmpty)
            sb.AppendLine("    \t\t$('#" + txtLiver.ClientID + "').attr('chkEmpty','" + _chkEmpty.ToString().ToLower() + "');");

        sb.AppendLine("    \t\t$('#" + imgBrowseLiver.ClientID + "').click(function(){");

        // Opens the dialog as searchLiverDialog, passing 400 and 435 as the last two arguments.
        sb.AppendLine("    \t\t    newPageDialog(\"searchLiverDialog\",\"尋找住民\",\"" + source + "\",\"400\" ,\"435\" );");
        sb.AppendLine("    \t\t});");
        sb.AppendLine("    });");
        sb.AppendLine("</script>");
        return sb.ToString();
    }
}
