<%@ Page Language="C#" AutoEventWireup="true" Inherits="WHDG_1.WebForm1" %>
<%@ Register Assembly="Infragistics" Namespace="Infragistics.Web.UI.GridControls" TagPrefix="ig" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:Button ID="Button_A" runat="server" Text="Button A" OnClick="Button_A_Click" />
                <asp:Button ID="Button_B" runat="server" Text="Button B" OnClick="Button_B_Click" />
                <ig:WebHierarchicalDataGrid ID="WebHierarchicalDataGrid1" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
