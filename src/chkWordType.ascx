<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="chkWordType.ascx.cs" Inherits="Common_UserControls_chkWordType" %>
<asp:Panel ID="Panel1" runat="server" GroupingText="Title" CssClass="panel">
    <asp:CheckBoxList ID="chkControl" runat="server" RepeatDirection="Horizontal" CssClass="rdoList">
    </asp:CheckBoxList>
    <span id="spanError" runat="server" visible="false"></span>
    <input id="hidChk" runat="server" type="hidden" />
</asp:Panel>

<script type='text/javascript'>
    $(document).ready(function() {
        $('#<%= Panel1.ClientID %>').find('fieldset').css({'padding': '5px','margin-top':'-3px'});
        $('#<%= Panel1.ClientID %>').find('input:checkbox').click(function(){
            setChkItems<%= chkControl.ClientID %>();
        });
    });
    function CheckAll<%= chkControl.ClientID %>(bChk) {
        $('#<%= Panel1.ClientID %>').find('input:checkbox').attr('checked', bChk);
        setChkItems<%= chkControl.ClientID %>();
    }
    function setChkItems<%= chkControl.ClientID %>() {
        var sChkItems = '';

        $('#<%= Panel1.ClientID %>').find('input:checkbox:checked').next('label').each(function() {
            sChkItems += $(this).text() + ',';
        });

        if (sChkItems != '') {
            $('#<%= Panel1.ClientID %>').find('input:hidden[id*=hidChk]').val(sChkItems.substr(0, sChkItems.length - 1));
        }
        else{
            $('#<%= Panel1.ClientID %>').find('input:hidden[id*=hidChk]').val('');
        }
    }
</script>
