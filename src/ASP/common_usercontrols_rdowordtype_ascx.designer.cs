namespace ASP {
    
    
    /// <summary>
    /// common_usercontrols_rdowordtype_ascx 控制項。
    /// </summary>
    public class common_usercontrols_rdowordtype_ascx : global::Common_UserControls_rdoWordType {
        
        public common_usercontrols_rdowordtype_ascx() {
            this.AppRelativeVirtualPath = "~/Common/UserControls/rdoWordType.ascx";
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            
            rdoControl = new global::System.Web.UI.WebControls.RadioButtonList();
            rdoControl.ApplyStyleSheetSkin(this.Page);
            rdoControl.ID = "rdoControl";
            rdoControl.RepeatDirection = global::System.Web.UI.WebControls.RepeatDirection.Horizontal;
            rdoControl.CssClass = "rdoList";
            
            txtOther = new global::System.Web.UI.HtmlControls.HtmlInputText();
            txtOther.ID = "txtOther";
            txtOther.Attributes["type"] = "text";
            txtOther.MaxLength = 10;
            txtOther.Visible = false;
            txtOther.Value = "其他";
            
            hidRdo = new global::System.Web.UI.HtmlControls.HtmlInputHidden();
            hidRdo.ID = "hidRdo";
            hidRdo.Attributes["type"] = "hidden";
            
            spanError = new global::System.Web.UI.HtmlControls.HtmlGenericControl("span");
            spanError.ID = "spanError";
            spanError.Visible = false;
            
            divRdo = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            divRdo.ID = "divRdo";
            global::System.Web.UI.IParserAccessor div = divRdo;
            div.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            div.AddParsedSubObject(rdoControl);
            div.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            div.AddParsedSubObject(txtOther);
            div.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            div.AddParsedSubObject(hidRdo);
            div.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            div.AddParsedSubObject(spanError);
            div.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            
            global::System.Web.UI.IParserAccessor self = this;
            self.AddParsedSubObject(divRdo);
            this.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(RenderContent));
        }
        
        private void RenderContent(global::System.Web.UI.HtmlTextWriter writer, global::System.Web.UI.Control container) {
            container.Controls[0].RenderControl(writer);
            string div = divRdo.ClientID;
            string other = txtOther.ClientID;
            writer.Write("\r\n\r\n<script type='text/javascript'>\r\n");
            writer.Write("    $(document).ready(function () {\r\n\r\n");
            writer.Write("        $('#" + div + "').find('input:radio').click(function () {\r\n");
            writer.Write("            $('#" + div + "').find('input:hidden[id*=hidRdo]').val($(this).val());\r\n");
            writer.Write("            if ($(this).val() == 'other') {\r\n");
            writer.Write("                $('#" + other + "').removeAttr('disabled').removeClass('readonly');\r\n");
            writer.Write("                if ($('#" + other + "').val() != '') $('#" + div + "').find('input:hidden[id*=hidRdo]').val($('#" + other + "').val());\r\n");
            writer.Write("            }\r\n");
            writer.Write("            else $('#" + other + "').attr('disabled', 'disabled').addClass('readonly');\r\n");
            writer.Write("        });\r\n\r\n");
            writer.Write("        $('#" + other + "').change(function () {\r\n");
            writer.Write("            if ($('#" + div + "').find('input:radio:checked').val() == 'other') {\r\n");
            writer.Write("                $('#" + div + "').find('input:hidden[id*=hidRdo]').val($(this).val());\r\n");
            writer.Write("            }\r\n");
            writer.Write("        });\r\n");
            writer.Write("        $('#" + other + "').wrap('<label for=\"' + $('#" + div + "').find('input:radio[value=other]').attr('id') + '\"></label>');\r\n\r\n\r\n");
            writer.Write("        if ($('#" + div + "').find('input:radio:checked').val() != 'other') {\r\n");
            writer.Write("            $('#" + div + "').find('input:hidden[id*=hidRdo]').val($('#" + div + "').find('input:radio:checked').val());\r\n");
            writer.Write("            $('#" + other + "').attr('disabled', 'disabled').addClass('readonly');\r\n");
            writer.Write("        }\r\n");
            writer.Write("    });\r\n");
            writer.Write("</script>\r\n\r\n");
        }
    }
}
