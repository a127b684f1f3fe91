namespace ASP {
    
    
    /// <summary>
    /// common_usercontrols_selectliver_ascx 控制項。
    /// </summary>
    public class common_usercontrols_selectliver_ascx : global::Common_UserControls_selectLiver {
        
        public common_usercontrols_selectliver_ascx() {
            this.AppRelativeVirtualPath = "~/Common/UserControls/selectLiver.ascx";
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            
            txtLiver = new global::System.Web.UI.WebControls.TextBox();
            txtLiver.ApplyStyleSheetSkin(this.Page);
            txtLiver.ID = "txtLiver";
            txtLiver.MaxLength = 20;
            
            imgBrowseLiver = new global::System.Web.UI.HtmlControls.HtmlImage();
            imgBrowseLiver.Attributes["style"] = "margin: 0px 0px 0px 2px; cursor: pointer";
            imgBrowseLiver.ID = "imgBrowseLiver";
            imgBrowseLiver.Alt = "尋找人員";
            imgBrowseLiver.Attributes["title"] = "尋找人員";
            imgBrowseLiver.Src = "";
            
            global::System.Web.UI.IParserAccessor self = this;
            self.AddParsedSubObject(txtLiver);
            self.AddParsedSubObject(imgBrowseLiver);
            this.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(RenderContent));
        }
        
        private void RenderContent(global::System.Web.UI.HtmlTextWriter writer, global::System.Web.UI.Control container) {
            writer.Write("\r\n<span style=\"width: 130px\">\r\n    ");
            container.Controls[0].RenderControl(writer);
            container.Controls[1].RenderControl(writer);
            writer.Write("\r\n</span>\r\n");
            writer.Write(SetSelectLiverScript());
            writer.Write("\r\n");
        }
    }
}
