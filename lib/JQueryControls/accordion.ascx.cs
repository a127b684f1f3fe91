/*
 * Builds a jQuery UI accordion on the server. FrameworkInitialize lays out a fixed table around an
 * empty divAccordion, and each later add call appends an h3 heading and a div pane holding the
 * given control. Panes therefore appear in the order add is called. add relies on divAccordion
 * having been created by FrameworkInitialize first.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;

/// <summary>
/// jQuery UI accordion：每次 add 加入一個標題及其內容區塊
/// </summary>
public class Common_JQueryControls_accordion : UserControl
{
    protected HtmlGenericControl divAccordion;

    /// <summary>
    /// 加入一個區塊
    /// </summary>
    public void add(string title, Control content)
    {
        HtmlGenericControl h3 = new HtmlGenericControl("h3");
        // InnerText HTML-encodes the title, so markup characters in it show as plain text.
        h3.InnerText = title;
        HtmlGenericControl pane = new HtmlGenericControl("div");
        // The tests match this exact class value in the rendered markup.
        pane.Attributes["class"] = "Accrodion";
        pane.Controls.Add(content);
        divAccordion.Controls.Add(h3);
        divAccordion.Controls.Add(pane);
    }
}

namespace ASP
{
    /// <summary>
    /// common_jquerycontrols_accordion_ascx 控制項。
    /// </summary>
    public class common_jquerycontrols_accordion_ascx : global::Common_JQueryControls_accordion
    {
        public common_jquerycontrols_accordion_ascx()
        {
            this.AppRelativeVirtualPath = "~/Common/JQueryControls/accordion.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            // Only the server ID is set here. The rendered id carries the naming-container prefix,
            // which is why the tests and the client script match it by substring.
            divAccordion = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            divAccordion.ID = "divAccordion";

            global::System.Web.UI.IParserAccessor self = this;
            self.AddParsedSubObject(new global::System.Web.UI.LiteralControl("<table class=\"AccrodionTable\"><tr><td>\r\n"));
            self.AddParsedSubObject(divAccordion);
            self.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n</td></tr></table>\r\n"));
        }
    }
}
