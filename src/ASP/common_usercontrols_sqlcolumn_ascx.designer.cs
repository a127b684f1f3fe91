#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// common_usercontrols_sqlcolumn_ascx type
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class common_usercontrols_sqlcolumn_ascx : global::Common_UserControls_sqlColumn {

		private static bool @__initialized;

        private static object @__stringResource;

        /// <summary>
        /// common_usercontrols_sqlcolumn_ascx constructor
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public common_usercontrols_sqlcolumn_ascx() {
            this.AppRelativeVirtualPath = "~/Common/UserControls/sqlColumn.ascx";

            if (global::ASP.common_usercontrols_sqlcolumn_ascx.@__initialized == false) {
                global::ASP.common_usercontrols_sqlcolumn_ascx.@__stringResource = this.ReadStringResource();
                global::ASP.common_usercontrols_sqlcolumn_ascx.@__initialized = true;
            }
        }

        /// <summary>
        /// Build the control tree for hidColumn
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputHidden @__BuildControlhidColumn() {
            global::System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputHidden();
            this.hidColumn = @__ctrl;
            @__ctrl.ID = "hidColumn";

            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");

            return @__ctrl;
        }

        /// <summary>
        /// Build the control tree for hidOrder
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputHidden @__BuildControlhidOrder() {
            global::System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputHidden();
            this.hidOrder = @__ctrl;
            @__ctrl.ID = "hidOrder";

            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");

            return @__ctrl;
        }

        /// <summary>
        /// Build the control tree for hidColumnAttr
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputHidden @__BuildControlhidColumnAttr() {
            global::System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputHidden();
            this.hidColumnAttr = @__ctrl;
            @__ctrl.ID = "hidColumnAttr";

            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");

            return @__ctrl;
        }

        /// <summary>
        /// Build the control tree for hidOrderAttr
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputHidden @__BuildControlhidOrderAttr() {
            global::System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputHidden();
            this.hidOrderAttr = @__ctrl;
            @__ctrl.ID = "hidOrderAttr";

            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");

            return @__ctrl;
        }

        /// <summary>
        /// Build the control tree for ltrHtml
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlltrHtml() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            
            @__ctrl = new global::System.Web.UI.WebControls.Literal();
            this.ltrHtml = @__ctrl;
            @__ctrl.ID = "ltrHtml";

            return @__ctrl;
        }

        /// <summary>
        /// Build the control tree for common_usercontrols_sqlcolumn_ascx
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.common_usercontrols_sqlcolumn_ascx @__ctrl) {
            global::System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl1;
            global::System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl2;
            global::System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl3;
            global::System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl4;
            global::System.Web.UI.WebControls.Literal @__ctrl5;
            @__ctrl1 = this.@__BuildControlhidColumn();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl2 = this.@__BuildControlhidOrder();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__ctrl3 = this.@__BuildControlhidColumnAttr();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__ctrl4 = this.@__BuildControlhidOrderAttr();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__ctrl5 = this.@__BuildControlltrHtml();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Render_control1 method
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n");
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n");
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n");
            parameterContainer.Controls[4].RenderControl(@__w);
            this.WriteUTF8ResourceString(@__w, 2525, 1042, false);
            @__w.Write(this.hidColumn.ClientID);
            @__w.Write("\');\r\n        var $Order = $(\'#");
            @__w.Write(this.hidOrder.ClientID);
            @__w.Write("\');\r\n        //#endregion\r\n        //初始化\r\n        //#region\r\n        if($Column.attr(\'ShowType\')!=undefined){\r\n            $Column.before(\'<table><tr><td id=\"");
            @__w.Write(this.ClientID);
            @__w.Write("_td\" style=\"border-width:0px;padding:0px 2px 2px 2px\"></td><td style=\"width:25px;text-align:center;border-width:0px;vertical-align: top;padding:8px 0px 0px 0px\"><img id=\"");
            @__w.Write(this.ClientID);
            @__w.Write("_imgRefresh\" src=\"");
            @__w.Write(global::ProjSettings.ResoveURL("Data/Images/16/update.png", this.Page));
            @__w.Write("\" alt=\"還原\" title=\"還原\" style=\"cursor: pointer;border: 1px solid #c0c0c0;padding: 1px;\"/></td></tr></table>\');\r\n            sortHtml");
            @__w.Write(this.ClientID);
            @__w.Write("();\r\n            setColumn");
            @__w.Write(this.ClientID);
            @__w.Write("();\r\n            setOrder");
            @__w.Write(this.ClientID);
            @__w.Write("();\r\n        }\r\n        \r\n        $(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_imgRefresh\').click(function() {\r\n            $(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_fieldColumn,#");
            @__w.Write(this.ClientID);
            this.WriteUTF8ResourceString(@__w, 3567, 892, true);
            @__w.Write(this.ClientID);
            @__w.Write("();\r\n            setColumn");
            @__w.Write(this.ClientID);
            @__w.Write("();\r\n            setOrder");
            @__w.Write(this.ClientID);
            @__w.Write("();\r\n            setFrameSize();\r\n        }).hover(function() { $(this).css({ \'border-color\': \'#999999\' }); }, function() { $(this).css({ \'border-color\': \'#c0c0c0\' }); });\r\n\r\n        $(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_td .imgDelete\').live(\'click\',function() {\r\n            var sClass=$(this).parent().attr(\'class\');\r\n            $(this).parent().remove();\r\n            switch(sClass){\r\n                case \'liColumn\':\r\n                    if($(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_fieldColumn .ulColumn\').find(\'.liColumn\').length==0)$(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_fieldColumn .ulColumn\').append(\'&nbsp;\');\r\n                    setColumn");
            @__w.Write(this.ClientID);
            @__w.Write("();\r\n                    break;\r\n                case \'liOrder\':\r\n                    if($(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_fieldOrder .ulOrder\').find(\'.liOrder\').length==0)$(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_fieldOrder .ulOrder\').append(\'&nbsp;\');\r\n                    setOrder");
            @__w.Write(this.ClientID);
            @__w.Write("();\r\n                    break;\r\n            }\r\n            setFrameSize();\r\n        });\r\n\r\n        $(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_fieldOrder .imgSort\').live(\'click\',function() {\r\n            switch ($(this).attr(\'title\')) {\r\n                case \'由大到小\': $(this).attr({ \'alt\': \'由小到大\', \'title\': \'由小到大\', \'src\': \'");
            @__w.Write(global::ProjSettings.ResoveURL("Data/Images/16/other/bullet_arrow_up.png", this.Page));
            @__w.Write("\' }).andSelf().parent().attr(\'order\', \'asc\'); break;\r\n                case \'由小到大\': $(this).attr({ \'alt\': \'由大到小\', \'title\': \'由大到小\', \'src\': \'");
            @__w.Write(global::ProjSettings.ResoveURL("Data/Images/16/other/bullet_arrow_down.png", this.Page));
            @__w.Write("\' }).andSelf().parent().attr(\'order\', \'desc\'); break;\r\n            }\r\n            setOrder");
            @__w.Write(this.ClientID);
            @__w.Write("();\r\n        });        \r\n        //#endregion\r\n        //編html\r\n        //#region\r\n        function sortHtml");
            @__w.Write(this.ClientID);
            this.WriteUTF8ResourceString(@__w, 4459, 1101, true);
            @__w.Write(global::ProjSettings.ResoveURL("Data/Images/16/cross.png", this.Page));
            this.WriteUTF8ResourceString(@__w, 5560, 1058, false);
            @__w.Write(global::ProjSettings.ResoveURL("Data/Images/16/cross.png", this.Page));
            this.WriteUTF8ResourceString(@__w, 6618, 338, false);
            @__w.Write(global::ProjSettings.ResoveURL("Data/Images/16/other/bullet_arrow_up.png", this.Page));
            @__w.Write("\" alt=\"由小到大\" title=\"由小到大\"/>\'; break;\r\n                        case \'desc\': sNewOrderCol += \'<img class=\"imgSort\" src=\"");
            @__w.Write(global::ProjSettings.ResoveURL("Data/Images/16/other/bullet_arrow_down.png", this.Page));
            @__w.Write("\" alt=\"由大到小\" title=\"由大到小\"/>\'; break;\r\n                    }\r\n                    sNewOrderCol += \'</li>\';\r\n                }\r\n            }\r\n            if($.trim(sNewOrderCol)==\'\')sNewOrderCol=\'&nbsp;\';\r\n            $(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_td\').append(\'<fieldset  id=\"");
            @__w.Write(this.ClientID);
            @__w.Write("_fieldColumn\" style=\"display: inline-block;zoom: 1;*display: inline;margin:0px;width:100%;padding-bottom:4px\"><legend>顯示</legend><ul class=\"ulColumn\">\' + sAllCol + \'</ul></fieldset><fieldset  id=\"");
            @__w.Write(this.ClientID);
            this.WriteUTF8ResourceString(@__w, 6956, 269, false);
            @__w.Write(this.ClientID);
            this.WriteUTF8ResourceString(@__w, 7225, 317, false);
            @__w.Write(this.ClientID);
            @__w.Write("_td\').find(\'input[name=rdoShowType][value=\'+$Column.attr(\'ShowType\')+\']\').prop(\'checked\',true);\r\n                $(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_td\').find(\'input[name=rdoShowType]\').change(function(){\r\n                    $Column.attr(\'ShowType\',$(this).val());\r\n                    $Order.attr(\'Refresh\',\'false\');\r\n                    $(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_imgRefresh\').click();\r\n                }).addClass(\'alreadySetRadio radio\');\r\n            }\r\n\r\n            var awaitingCopy = false;\r\n            $(\'#");
            @__w.Write(this.ClientID);
            this.WriteUTF8ResourceString(@__w, 7542, 543, true);
            @__w.Write(this.ClientID);
            @__w.Write("();\r\n                }\r\n            });\r\n            \r\n            $(\'#");
            @__w.Write(this.ClientID);
            this.WriteUTF8ResourceString(@__w, 8085, 373, true);
            @__w.Write(this.ClientID);
            @__w.Write("();}\r\n            });   \r\n\r\n            $(\'#");
            @__w.Write(this.ClientID);
            this.WriteUTF8ResourceString(@__w, 8458, 610, true);
            @__w.Write(global::ProjSettings.ResoveURL("Data/Images/16/cross.png", this.Page));
            @__w.Write("\" alt=\"刪除\" title=\"刪除\" />\';\r\n                        sOrder += ui.draggable.attr(\'columnname\');\r\n                        sOrder += \'<img class=\"imgSort\" src=\"");
            @__w.Write(global::ProjSettings.ResoveURL("Data/Images/16/other/bullet_arrow_up.png", this.Page));
            this.WriteUTF8ResourceString(@__w, 9068, 784, false);
            @__w.Write(this.ClientID);
            @__w.Write("();}\r\n                        });\r\n                        setOrder");
            @__w.Write(this.ClientID);
            @__w.Write("();\r\n                    }\r\n                    awaitingCopy = true;\r\n                }\r\n            });                \r\n        }\r\n        //#endregion\r\n        //設定顯示的字串\r\n        //#region\r\n        function setColumn");
            @__w.Write(this.ClientID);
            @__w.Write("() {\r\n            var sReturn = \'\';\r\n            \r\n            sReturn=$(\'#");
            @__w.Write(this.ClientID);
            this.WriteUTF8ResourceString(@__w, 9852, 268, true);
            @__w.Write(this.ClientID);
            @__w.Write("_fieldColumn .liColumn\').map(function() { return $(this).attr(\'column\'); }).toArray().join(\',\'));\r\n                    $Column.attr(\'All-Name-Value\',$(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_fieldColumn .liColumn\').map(function() { return $(this).attr(\'columnname\'); }).toArray().join(\',\'));\r\n                    break;\r\n                case \'Default\':\r\n                    $Column.attr(\'Default-Col-Value\',$(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_fieldColumn .liColumn\').map(function() { return $(this).attr(\'column\'); }).toArray().join(\',\'));\r\n                    $Column.attr(\'Default-Name-Value\',$(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_fieldColumn .liColumn\').map(function() { return $(this).attr(\'columnname\'); }).toArray().join(\',\'));\r\n                    break;\r\n            }\r\n            $Column.attr(\'Color\',$(\'#");
            @__w.Write(this.ClientID);
            this.WriteUTF8ResourceString(@__w, 10120, 1138, true);
            @__w.Write(this.hidColumnAttr.ClientID);
            @__w.Write("\').val(Json);\r\n            setFrameSize();\r\n        }\r\n        //#endregion\r\n        //設定排序字串\r\n        //#region\r\n        function setOrder");
            @__w.Write(this.ClientID);
            @__w.Write("() {\r\n            var sReturn = \'\';\r\n            \r\n            sReturn=$(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_fieldOrder .liOrder\').map(function() {\r\n                return \'[\'+$(this).attr(\'column\') + \'] \' + ($(this).attr(\'order\') == \'asc\' ? \'\' : $(this).attr(\'order\'));\r\n            }).toArray().join(\',\');\r\n\r\n            $Order.attr(\'Order-Col-Value\',$(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_fieldOrder .liOrder\').map(function() { return $(this).attr(\'column\'); }).toArray().join(\',\'));\r\n            $Order.attr(\'Order-Name-Value\',$(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_fieldOrder .liOrder\').map(function() { return $(this).attr(\'columnname\'); }).toArray().join(\',\'));\r\n            $Order.attr(\'Order-Value\',$(\'#");
            @__w.Write(this.ClientID);
            @__w.Write("_fieldOrder .liOrder\').map(function() { return $(this).attr(\'order\'); }).toArray().join(\',\'));\r\n            $Order.attr(\'Color\',$(\'#");
            @__w.Write(this.ClientID);
            this.WriteUTF8ResourceString(@__w, 11258, 985, true);
            @__w.Write(this.hidOrderAttr.ClientID);
            @__w.Write("\').val(Json);\r\n            setFrameSize();\r\n        }\r\n        //#endregion\r\n    });\r\n</script>\r\n\r\n");
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.common_usercontrols_sqlcolumn_ascx.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
