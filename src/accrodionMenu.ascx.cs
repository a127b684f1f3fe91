/*
 * Builds a collapsible program menu where each top-level program becomes an accordion section, and
 * that section's body is a nested list of links to the program's descendants. Page_Load asks
 * GetRootTable for the roots. For each root, GetTreeTable returns its direct children, and
 * MakeTree with GetRecursiveChild walks further down, one query per node. Both queries apply the
 * same system kind, menu, enabled, testing, kind and group-authority filters, so a program hidden
 * by them also hides its whole subtree. Query failures are written to _sError, which Page_Load
 * shows in place of a list, and SetJQueryTreeScript returns the client script that makes the
 * nested lists expand and collapse.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Common_UserControls_accrodionMenu : System.Web.UI.UserControl
{
    private string _sID;
    public string sID
    {
        set { _sID = value; }
    }
    private string _sGroup;
    /// <summary>
    /// Compared with "administrator" in both queries; any other value, null included, adds the
    /// PGM_KIND=1 filter.
    /// </summary>
    public string sGroup
    {
        set { _sGroup = value; }
    }

    /// <summary>
    /// Holds the message of the last failed query. It is only written in the catch blocks, so a
    /// message from one failed child query is not cleared by later queries that succeed.
    /// </summary>
    private string _sError = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        HtmlGenericControl p;
        DataTable dt = new DataTable();
        // A null result means the root query failed or returned false; an empty table means no
        // root passed the filters.
        dt = GetRootTable();
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    DataTable dtSub = new DataTable();
                    // Only this root's direct children are fetched here; their own descendants are
                    // fetched node by node inside MakeTree.
                    dtSub = GetTreeTable(dr["PGM_ID"].ToString());
                    if (dtSub != null)
                    {

                        if (dtSub.Rows.Count > 0)
                        {
                            HtmlGenericControl r = new HtmlGenericControl();
                            r.TagName = "ul";
                            r.Attributes["class"] = "tree";
                            foreach (DataRow dr2 in dtSub.Rows)
                            {
                                this.MakeTree(dr2["PGM_NAME"].ToString(), dr2["PGM_ID"].ToString(), dr2["PGM_URL"].ToString(), dr2["PGM_OPEN"].ToString(), r);
                            }

                            // The root row gets no link of its own; its name is only the section
                            // header.
                            accordion1.add(dr["PGM_NAME"].ToString(), r);
                        }
                        else
                        {
                            p = new HtmlGenericControl();
                            p.TagName = "span";
                            p.InnerText = "查無可使用之目錄";
                            accordion1.add(dr["PGM_NAME"].ToString(), p);
                        }
                    }
                    else
                    {
                        p = new HtmlGenericControl();
                        p.TagName = "span";
                        // A null child table means the query failed; _sError holds its message.
                        p.InnerText = _sError;
                        accordion1.add(dr["PGM_NAME"].ToString(), p);
                    }
                }
            }
            else
            {
                // No roots: the body span shows _sError, which is still its initial empty string,
                // because the root query succeeded and did not write it.
                p = new HtmlGenericControl();
                p.TagName = "span";
                p.InnerText =_sError;
                accordion1.add("查無可使用之目錄", p);
                return;
            }
        }
        else
        {
            // Root query failed: a single section with an error header shows the message, if one
            // was captured.
            p = new HtmlGenericControl();
            p.TagName = "span";
            p.InnerText = _sError;
            accordion1.add("發生錯誤", p);
        }
              
    }
    /// <summary>
    /// Roots are rows whose parent is empty or null, or that name themselves as parent, returned in
    /// PGM_ORDER. Returns null on failure, with _sError set only when the data layer reported an
    /// exception.
    /// </summary>
    private DataTable GetRootTable()
    {
        DataTable dt = new DataTable();
        BaseClass.Data.DB db = BaseClass.Data.DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.RisAdmin));
        string strSQL = "";
        strSQL += " select ";
        strSQL += " PGM_ID, PGM_NAME, PGM_URL ";
        strSQL += " from SYS_PGM A";
        strSQL += " where PGM_SYSTYPE=?";
        strSQL += " and (PGM_PARENT='' or PGM_PARENT is null or PGM_PARENT is NULL or PGM_ID=PGM_PARENT)";
        if (_sGroup != "administrator")
        {
            strSQL += " and PGM_KIND=1  ";
        }
        strSQL += " and PGM_INMENU='y'";
        strSQL += " and PGM_ENABLED='y'";
        // Outside client debug mode only rows with PGM_TESTING '0' are listed; in debug mode
        // testing programs appear as well.
        if (!ProjSettings.ClientDebugMode)
        {
            strSQL += " and PGM_TESTING='0'";
        }
        // Keeps only programs linked in SYS_PGMGRP, for the same system kind, to one of the groups
        // in the list from ProjBasePage.GetAuthorityQueryString.
        strSQL += " and PGM_ID in (select PG_PGMID from SYS_PGMGRP where PG_SYSTYPE = ? and PG_GRPID in (" + ProjBasePage.GetAuthorityQueryString("") + "))";
        strSQL += " order by PGM_ORDER";

        BaseClass.Data.DBParams dbParams = new BaseClass.Data.DBParams();
        // The two values fill the two ? markers in the order they appear: PGM_SYSTYPE first, then
        // PG_SYSTYPE inside the subquery.
        dbParams.Add(new BaseClass.Data.DBParam("@PGM_SYSTYPE", ProjSettings.SystemKind));
        dbParams.Add(new BaseClass.Data.DBParam("@PG_SYSTYPE", ProjSettings.SystemKind));

        try
        {
            if (!db.Query(out dt, strSQL, dbParams.ToArray()))
            {
                // A false result with no exception returns null without writing _sError, so
                // Page_Load shows whatever _sError already holds.
                if (db.Exception != null)
                    throw new Exception(db.Exception.Message);
                else
                    return null;
            }
            return dt;
        }
        catch (Exception ex)
        {
            _sError = ex.Message;
            return null;
        }

    }
    /// <summary>
    /// Returns the direct children of sRoot in PGM_ORDER, adding PGM_PARENT and PGM_OPEN for link
    /// building. Unlike GetRootTable, a false result with no exception still returns whatever Query
    /// left in dt, and only a caught exception yields null.
    /// </summary>
    private DataTable GetTreeTable(string sRoot)
    {
        DataTable dt = new DataTable();

        BaseClass.Data.DB db = BaseClass.Data.DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.RisAdmin));
        string strSQL = "";
        strSQL += " select ";
        strSQL += " PGM_ID, PGM_NAME, PGM_URL,PGM_PARENT,PGM_OPEN ";
        strSQL += " from SYS_PGM A";
        strSQL += " where PGM_SYSTYPE=?";
        strSQL += " and PGM_PARENT=?";
        // Excludes self-parented rows, which GetRootTable treats as roots, so a root is never
        // listed as its own child and the recursion does not loop on it.
        strSQL += " and PGM_ID<>PGM_PARENT";
        if (_sGroup != "administrator")
        {
            strSQL += " and PGM_KIND=1  ";
        }
        strSQL += " and PGM_INMENU='y'";
        strSQL += " and PGM_ENABLED='y'";
        if (!ProjSettings.ClientDebugMode)
        {
            strSQL += " and PGM_TESTING='0'";
        }
        strSQL += " and PGM_ID in (select PG_PGMID from SYS_PGMGRP where PG_SYSTYPE = ? and PG_GRPID in (" + ProjBasePage.GetAuthorityQueryString("") + "))";
        strSQL += " order by PGM_ORDER";

        BaseClass.Data.DBParams dbParams = new BaseClass.Data.DBParams();
        dbParams.Add(new BaseClass.Data.DBParam("@PGM_SYSTYPE", ProjSettings.SystemKind));
        // Three values in ? order: system kind, parent id, then system kind again for the
        // subquery.
        dbParams.Add(new BaseClass.Data.DBParam("@PGM_PARENT", sRoot));
        dbParams.Add(new BaseClass.Data.DBParam("@PG_SYSTYPE", ProjSettings.SystemKind));
        try
        {
            if (!db.Query(out dt, strSQL, dbParams.ToArray()))
                if (db.Exception != null)
                    throw new Exception(db.Exception.Message);
            return dt;
        }
        catch (Exception ex)
        {
            _sError = ex.Message;
            return null;
        }
    }


    /// <summary>
    /// Adds to ul one li holding a link for a direct child of a root, then fetches that node's
    /// children and nests them under the li. Example: PGM_OPEN "1" gives target _blank, while "0",
    /// empty or any other value gives _top.
    /// </summary>
    private void MakeTree(string Name, string ID, string Url, string Open, HtmlGenericControl ul)
    {
        HtmlGenericControl li = new HtmlGenericControl();
        li.TagName = "li";
        li.Attributes["style"] = "margin-left:16px;";
        HtmlAnchor anh = new HtmlAnchor();
        anh.InnerText = Name;
        anh.Attributes["title"] = Name;
        anh.HRef = ProjSettings.ResoveURL(Url,this.Page);
        anh.Target = Open == "1" ? "_blank" : "_top";

        li.Controls.Add(anh);
        // GetTreeTable runs before GetRecursiveChild, so every node in the menu, leaves included,
        // costs one database query.
        GetRecursiveChild(ID, li, GetTreeTable(ID));
        ul.Controls.Add(li);
    }
    /// <summary>
    /// Appends a ul of sNode's children to parentLi and recurses into each child with a fresh
    /// query, so depth is bounded only by the data. A null dt adds nothing. An empty dt still adds
    /// an empty ul, which the client script leaves without an expand icon because it checks for
    /// nested li elements.
    /// </summary>
    private void GetRecursiveChild(string sNode, HtmlGenericControl parentLi, DataTable dt)
    {
        if (dt != null)
        {
            // dt already holds only rows whose parent is sNode, so this filter keeps every row of
            // it.
            DataRow[] drs = dt.Select("[PGM_PARENT] = '" + sNode + "'");
            HtmlGenericControl ul = new HtmlGenericControl();
            ul.TagName = "ul";
            for (int i = 0; i < drs.Length; i++)
            {
                HtmlGenericControl li = new HtmlGenericControl();
                li.TagName = "li";
                li.Attributes["style"] = "margin-left:16px;";
                HtmlAnchor anh = new HtmlAnchor();
                anh.InnerText = drs[i]["PGM_NAME"].ToString();
                anh.Attributes["title"] = drs[i]["PGM_NAME"].ToString();
                anh.HRef = ProjSettings.ResoveURL(drs[i]["PGM_URL"].ToString(),this.Page);
                anh.Target = drs[i]["PGM_OPEN"].ToString() == "1" ? "_blank" : "_top";
                li.Controls.Add(anh);
                this.GetRecursiveChild(drs[i]["PGM_ID"].ToString(), li, this.GetTreeTable(drs[i]["PGM_ID"].ToString()));//閱 遞回功能
                ul.Controls.Add(li);
            }
            parentLi.Controls.Add(ul);
        }
    }
    /// <summary>
    /// Returns script, run on document ready, that styles the accordion and turns every .tree list
    /// into an expandable tree. It reads the left border colour of the active accordion header;
    /// when no header is active, it briefly marks headers active to read the colour. Content panels
    /// are painted with that colour at once and again on each section change.
    /// </summary>
    protected string SetJQueryTreeScript()
    {
        StringBuilder s = new StringBuilder(1024);
        s.AppendLine("<script type='text/javascript'>");
        s.AppendLine("    $(function() {");
        s.AppendLine("          var activeBordercolor = '';");
        s.AppendLine("          activeBordercolor = $('table.AccrodionTable').find('h3[class*=ui-state-active]').css('border-left-color');");
        s.AppendLine("          if ($('table.AccrodionTable').find('h3[class*=ui-state-active]').length == 0) {");
        s.AppendLine("              $('table.AccrodionTable').find('h3[class*=ui-accordion-header][class*=ui-helper-reset][class*=ui-state-default]').addClass('ui-state-active');");
        s.AppendLine("              activeBordercolor = $('table.AccrodionTable').find('h3[class*=ui-state-active]').css('border-left-color');");
        s.AppendLine("              $('table.AccrodionTable').find('h3[class*=ui-accordion-header][class*=ui-helper-reset][class*=ui-state-default]').removeClass('ui-state-active');");
        s.AppendLine("          }");
        s.AppendLine("          $('table.AccrodionTable').find('div[class*=Accrodion][class*=ui-accordion-content][class*=ui-helper-reset][class*=ui-widget-content][class*=ui-corner-bottom]').css('border', '1px solid ' + activeBordercolor);");
        s.AppendLine("          $('div[id*=divAccordion]').accordion({ change: function() { if (activeBordercolor != undefined) $('table.AccrodionTable').find('div[class*=Accrodion][class*=ui-accordion-content][class*=ui-helper-reset][class*=ui-widget-content][class*=ui-corner-bottom]').css('border', '1px solid ' + activeBordercolor); } });");
        // Items that contain nested li elements get a plus icon and start collapsed; both the icon
        // div and the link toggle the child list and swap plus and minus.
        s.AppendLine("          $('.tree').find('li').each(function(){");
        s.AppendLine("              if($(this).find('li').length>0){");
        s.AppendLine("                  $(this).prepend('<div class=\"ui-state-highlight ui-corner-all \" style=\"float:left;background:none;border:0;margin-left:-16px\"><span  class=\"ui-icon ui-icon-circle-plus\" style=\"cursor: pointer;\" ></span></div>');");
        s.AppendLine("                  $(this).children('ul').hide();");
        s.AppendLine("              }");
        s.AppendLine("           });");
        s.AppendLine("          $('.tree').find('div').click(function(){");
        s.AppendLine("              if($(this).siblings('ul').css('display')=='none'){");
        s.AppendLine("                  $(this).siblings('ul').show();");
        s.AppendLine("                  $(this).children('span[class*=ui-icon-circle-plus]').removeClass('ui-icon-circle-plus').addClass('ui-icon-circle-minus');");
        s.AppendLine("              }");
        s.AppendLine("              else{");
        s.AppendLine("                  $(this).siblings('ul').hide();");
        s.AppendLine("                  $(this).children('span[class*=ui-icon-circle-minus]').removeClass('ui-icon-circle-minus').addClass('ui-icon-circle-plus');");
        s.AppendLine("              }");
        s.AppendLine("          });");
        s.AppendLine("          $('.tree').find('a').click(function(){");
        s.AppendLine("              if($(this).siblings('ul').css('display')=='none'){");
        s.AppendLine("                  $(this).siblings('ul').show();");
        s.AppendLine("                  $(this).siblings('div').children('span[class*=ui-icon-circle-plus]').removeClass('ui-icon-circle-plus').addClass('ui-icon-circle-minus');");
        s.AppendLine("              }");
        s.AppendLine("              else{");
        s.AppendLine("                  $(this).siblings('ul').hide();");
        s.AppendLine("                  $(this).siblings('div').children('span[class*=ui-icon-circle-minus]').removeClass('ui-icon-circle-minus').addClass('ui-icon-circle-plus');");
        s.AppendLine("              }");
        s.AppendLine("          });");
        s.AppendLine("          $('.tree').find('div').hover(function(){$(this).removeClass('ui-state-highlight').addClass('ui-state-default');},function(){$(this).removeClass('ui-state-default').addClass('ui-state-highlight');});");
        s.AppendLine("          $('.tree').find('a').hover(function(){$(this).siblings('div').removeClass('ui-state-highlight').addClass('ui-state-default');},function(){$(this).siblings('div').removeClass('ui-state-default').addClass('ui-state-highlight');});");
        // Finds the current page by comparing each href, ignoring case, with the location minus
        // its query string; a match gets the flash class and all its ancestor lists are opened.
        s.AppendLine("           var NowUrl = document.location.href.replace(document.location.search, '');");
        s.AppendLine("          $('.tree').find('a').each(function(){");
        s.AppendLine("              if ($(this).attr('href')!=undefined){");
        s.AppendLine("                  if ($(this).attr('href').toUpperCase() == NowUrl.toUpperCase()) {//本頁時...設定閃碩 開啟父點");
        s.AppendLine("                      $(this).addClass('flash');");
        s.AppendLine("                      $(this).parents('ul').show(); ");
        s.AppendLine("                      $(this).parents('ul').siblings('div').children('span[class*=ui-icon-circle-plus]').removeClass('ui-icon-circle-plus').addClass('ui-icon-circle-minus');");
        s.AppendLine("                  }");
        // Links whose href contains 'http' lose href and target, which are kept as sHref and
        // sTarget, and open through top.window.open in a window 100 pixels smaller than the
        // browser, centred on screen. Example: screen width 1920 and browser width 1200 give width
        // 1100 and left (1920 - 1100) / 2 = 410.
        s.AppendLine("                  if ($(this).attr('href').search('http') > -1) {//若樹點為網址...將其動作改為click且停用herf");
        s.AppendLine("                      var option = 'toolbar=1,location=1,directories=1,status=1,scrollbars=1,menubar=1,resizable=1,left=' + ((screen.width - (getBrowserWidth() - 100)) / 2) + ',top=' + ((screen.height - (getBrowserHeight() - 100)) / 2) + ',width=' + (getBrowserWidth() - 100) + ',height=' + (getBrowserHeight() - 100);");
        s.AppendLine("                      $(this).click(function() {");
        s.AppendLine("                          var sUrl = $(this).attr('sHref');");
        s.AppendLine("                          var sTarget = $(this).attr('sTarget');");
        s.AppendLine("                          if (sTarget =='_blank'){//若為連外連結 記入點閱率");
        // A _blank link is counted by a post only when its title differs from the last title
        // stored on the top window's body, so repeated clicks on the same link post once.
        s.AppendLine("                              if (top.$('body').attr('lastLink') != $(this).attr('title')) {");
        s.AppendLine("                                  top.$('body').attr('lastLink', $(this).attr('title'));");
        s.AppendLine("                                  $.post(getSiteName()+'Modules/System/qry/System_qry_05_ajaxcount.aspx', { 'pagename': encodeURI($(this).attr('title')) }, function(data) { });");
        s.AppendLine("                              }");
        s.AppendLine("                          }");
        s.AppendLine("                          top.window.open(sUrl, sTarget, option);");
        s.AppendLine("                      });");
        s.AppendLine("                      //必須使用挪移大法");
        s.AppendLine("                      $(this).attr('sHref', $(this).attr('href'));");
        s.AppendLine("                      $(this).attr('sTarget', $(this).attr('target'));");
        s.AppendLine("                      $(this).removeAttr('href');");
        s.AppendLine("                      $(this).removeAttr('target');");
        s.AppendLine("                  }");
        s.AppendLine("              }");
        s.AppendLine("          });");
        s.AppendLine("    });");
        s.AppendLine("</script>");
        return s.ToString();
    }
}
