/*
 * Shows a two-item yes/no drop-down list with the values "y" and "n". The setters for
 * SelectedValue and Enabled only store values in fields, and Page_Load applies them on the first
 * load. The getters read the drop-down list itself.
 */
using System;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
/// 是否下拉選單
/// </summary>
public partial class Common_UserControls_ddlYesOrNo : System.Web.UI.UserControl
{
    #region private variable
    /// <summary>
    /// Pending selection; it stays null until SelectedValue is set, and null leaves the list's
    /// default first item selected.
    /// </summary>
    private string _sSelect;
    private bool _bEnable = true;
    #endregion

    #region public property
    /// <summary>
    /// Select的選項值
    /// </summary>
    public string SelectedValue
    {
        get
        {
            return ddlControl.SelectedValue;
        }
        set
        {
            // The value is only stored here and is used by Page_Load on a non-postback request, so
            // setting it after that point has no effect on the list.
            _sSelect = value;
        }
    }

    /// <summary>
    /// 是否可做編輯
    /// </summary>
    public bool Enabled
    {
        get
        {
            return ddlControl.Enabled;
        }
        set
        {
            _bEnable = value;
        }
    }

    /// <summary>
    /// 控制項的ID值
    /// </summary>
    public string ddlControlID
    {
        get
        {
            return ddlControl.ClientID;
        }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // The items are rebuilt only on the first load; on postbacks the list keeps its items and
        // the user's choice from view state.
        if (!IsPostBack)
        {
            ddlControl.Items.Clear();
            ddlControl.Items.Add(new ListItem("是", "y"));
            ddlControl.Items.Add(new ListItem("否", "n"));

            if (_sSelect != null)
            {
                for (int i = 0; i < ddlControl.Items.Count; i++)
                {
                    // The stored value is lower-cased before matching, so "Y" selects "y"; a value
                    // other than y or n leaves the first item selected.
                    if (ddlControl.Items[i].Value == _sSelect.ToLower())
                    {
                        ddlControl.SelectedValue = _sSelect.ToLower();
                        break;
                    }
                }
            }
            ddlControl.Enabled = _bEnable;
            ddlControl.DataBind();
        }
    }
}
