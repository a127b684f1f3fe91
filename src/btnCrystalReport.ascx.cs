/*
 * Renders a report-export button and the script that runs when it is clicked. Page_Load copies the
 * label, open mode and style onto the button on the first request, and sets crsOutPutPDF on every
 * request. SetBtnCrystalReportScript adds an inline onclick that calls DoCrystalReport with the
 * hidden field's client ID. It also returns a jQuery block that waits 500 ms after a click, then
 * builds a URL back to the current page from the control ID, mode, title and the hidden field's
 * value. That URL is then loaded in a hidden iframe, or posted to ajaxCallback.aspx so the reply
 * can be opened in a new window or a page dialog.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

public partial class Common_UserControls_btnCrystalReport : ProjBaseControlPage
{
    /// <summary>
    /// 開啟何種檢視模式
    /// </summary>
    public enum Mode
    {
        /// <summary>
        /// IFrame開啟 跳出另存新檔
        /// </summary>
        attach,
        /// <summary>
        /// 頁面中央遮罩直接檢視文件
        /// </summary>
        blockUI,
        /// <summary>
        /// 新視窗中啟用瀏覽器打開
        /// </summary>
        blank
    }

    /// <summary>
    /// Defaults used when the host page never sets Text, Sytle or ExportTitle; those setters are
    /// write-only, so the values are read only by Page_Load and SetBtnCrystalReportScript.
    /// </summary>
    private string _Text = "匯出CrystalReport";
    private string _Style = "";
    /// <summary>
    /// When never set this is Mode.attach, the enum's first member (value 0), so the switch below
    /// takes the iframe branch.
    /// </summary>
    private Mode _OpenMode;
    private string _Title = "匯出報表";


    /// <summary>
    /// 開啟模式 ex: Mode.attach / Mode.blockUI/Mode.blank
    /// </summary>
    public Mode OpenMode
    {
        set
        {
            _OpenMode = value;
        }
    }


    /// <summary>
    /// 按鈕顯示文字
    /// </summary>
    public string Text
    {
        set
        {
            _Text = value;
        }
    }


    /// <summary>
    /// 按鈕樣式
    /// </summary>
    public string Sytle
    {
        set
        {
            _Style = value;
        }
    }
    public string ExportTitle { 
        set{
            _Title= value ;
        } 
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        // Label, mode and style are written only on the first request, so the host must set these
        // properties before this Page_Load runs on that request.
        if (!this.IsPostBack)
        {


            btnCrystalReport.Value = _Text;
            btnCrystalReport.Attributes["mode"] = _OpenMode.ToString();
            btnCrystalReport.Attributes["style"] = _Style;
        }
        // Unlike the attributes above, this one is rewritten on every request, postbacks included.
        btnCrystalReport.Attributes["crsOutPutPDF"] = _bOutPutPDF.ToString();

    }


    /// <summary>
    /// 設定Button的Script內容
    /// </summary>
    public string SetBtnCrystalReportScript()
    {
        // Both this inline handler and the jQuery click handler below fire on the same click;
        // passing the hidden field's client ID lets DoCrystalReport reach the element the delayed
        // script later reads.
        btnCrystalReport.Attributes["onclick"] = string.Format("DoCrystalReport(this.id, '{0}');", hidParam.ClientID);
        ProjBasePage page = this.Page as ProjBasePage;
        StringBuilder sb = new StringBuilder(512);
        sb.AppendLine("<script type='text/javascript'>");
        sb.AppendLine("    $(function() {");
        sb.AppendLine("          $('#" + btnCrystalReport.ClientID + "').button().click(function(){");
        sb.AppendLine("              setTimeout(function(){ ");
        // Turns the app-relative path into a relative one, e.g. "~/Modules/A/Report.aspx" becomes
        // "Modules/A/Report.aspx", which ResoveURL then resolves for the browser.
        string sPage = this.Context.Request.AppRelativeCurrentExecutionFilePath.Replace("~/", "");
        // action carries this control's server ID; the param part is read from the hidden field in
        // the browser when the timer fires, not when the script is rendered.
        sb.AppendLine("              var sUrl='" + ProjSettings.ResoveURL(sPage, page) + "?action=" + this.ID + "&openmode=" + _OpenMode.ToString() + "&title="+_Title+"&param='+$('#" + hidParam.ClientID + "').val();");
        // Ends in "url=", so in blank and blockUI modes the text returned by the ajax post is
        // appended as that parameter's value.
        string url = ProjSettings.ResoveURL(string.Format("Modules/Main/ShowModalDialog.aspx?title={0}&scroll=auto&url=", page.UrlEncode(_Title)), page);

        switch (_OpenMode)
        {
            case Mode.attach:
                // Removing the old frame first keeps a single #iframeAttach, and the fresh
                // zero-width iframe requests sUrl out of sight each time.
                sb.AppendLine("$('#iframeAttach').remove(); ");
                sb.AppendLine("$('body').append('<iframe id=\"iframeAttach\" src=\"'+sUrl+'\" scrolling=\"no\" frameborder=\"0\" marginheight=\"0\" marginwidth=\"0\" width=\"0\"></iframe>');");
                break;
            case Mode.blank:
                sb.AppendLine("$.post(getSiteName() + 'Common/UserControls/ajaxCallback.aspx', { 'type': encodeURI('dospecial'), 'value': encodeURI(sUrl) }, function(data) {");
                sb.AppendLine("  var win =window.open('" + url + "'+data, '_blank', 'toolbar = no, location = no, directories = no, status = no, scrollbars = no, menubar = no, resizable =yes,left=' + ((screen.width - (getBrowserWidth() - 100)) / 2) + ',top=' + ((screen.height - (getBrowserHeight() - 100)) / 2) + ',width=' + (getBrowserWidth() - 100) + ',height=' + (getBrowserHeight() - 100));");
                sb.AppendLine("  if (win == null) alert('彈出式視窗被攔截，\\n請確保瀏覽器允許彈出式視窗。');");
                sb.AppendLine("}, 'html');");
                break;
            case Mode.blockUI:
                sb.AppendLine("$.post(getSiteName() + 'Common/UserControls/ajaxCallback.aspx', { 'type': encodeURI('dospecial'), 'value': encodeURI(sUrl) }, function(data) {");
                sb.AppendLine("  newPageDialog('viewCrystalReport','" + _Title + "','" + url + "'+data, '', '');");
                sb.AppendLine("}, 'html');");
                break;
        }
        // Closes the timer, so the whole mode-specific branch runs 500 ms after the click.
        sb.AppendLine("              },500);");
        sb.AppendLine("          });");
        sb.AppendLine("    });");
        sb.AppendLine("</script>");
        return sb.ToString();
    }
}
