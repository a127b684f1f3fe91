/// <summary>
/// Common_UserControls_ddlSysType 控制項。
/// </summary>
public partial class Common_UserControls_ddlSysType {
    
    /// <summary>
    /// ddlControl 控制項。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlControl;
}

namespace ASP {
    
    
    /// <summary>
    /// common_usercontrols_ddlsystype_ascx 控制項。
    /// </summary>
    public class common_usercontrols_ddlsystype_ascx : global::Common_UserControls_ddlSysType {
        
        public common_usercontrols_ddlsystype_ascx() {
            this.AppRelativeVirtualPath = "~/Common/UserControls/ddlSysType.ascx";
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            
            ddlControl = new global::System.Web.UI.WebControls.DropDownList();
            ddlControl.ApplyStyleSheetSkin(this.Page);
            ddlControl.ID = "ddlControl";
            
            global::System.Web.UI.IParserAccessor self = this;
            self.AddParsedSubObject(ddlControl);
            self.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
    }
}
