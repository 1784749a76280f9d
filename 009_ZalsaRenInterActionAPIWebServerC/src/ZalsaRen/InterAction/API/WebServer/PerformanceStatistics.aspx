<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZalsaRen.InterAction.API.WebServer.PerformanceStatistics" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Performance Statistics</title>
</head>
<body>
    <form id="perfStatisticsForm" runat="server">
        <asp:DropDownList ID="ddlItemsPerPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlItemsPerPage_SelectedIndexChanged" />
        <asp:LinkButton ID="RefreshLink" runat="server" Text="Refresh" OnClick="Refresh_Click" />
        <asp:LinkButton ID="ClearLink" runat="server" Text="Clear" OnClick="Clear_Click" />
        <asp:GridView ID="gridView" runat="server" AutoGenerateColumns="true" AllowPaging="true" AllowSorting="true"
            OnPageIndexChanging="gridView_PageIndexChanging" OnSorting="gridView_Sorting" />
    </form>
</body>
</html>
