using System.Web.UI;
using System.Web.UI.WebControls;

namespace ProjControls
{
    /// <summary>
    /// Mono's DropDownList renders a ListItem whose Enabled is false like any other option;
    /// ASP.NET renders it disabled. This list renders it disabled on both.
    /// </summary>
    public class ProjDropDownList : DropDownList
    {
        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (ListItem item in Items)
                if (!item.Enabled)
                    item.Attributes["disabled"] = "disabled";
            base.RenderContents(writer);
        }
    }
}
