<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZalsaRen.InterAction.API.WebServer.PerformanceLogs" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Performance Logs</title>
</head>
<body>
    <form id="perfLogsForm" runat="server">
        <asp:DropDownList ID="ddlItemsPerPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlItemsPerPage_SelectedIndexChanged" />
        <asp:LinkButton ID="RefreshLink" runat="server" Text="Refresh" OnClick="Refresh_Click" />
        <asp:LinkButton ID="ClearLink" runat="server" Text="Clear" OnClick="Clear_Click" />
        <asp:LinkButton ID="ViewAllDetailsLink" runat="server" Text="View all details" OnClick="viewAllDetails_Click" />
        <asp:GridView ID="gridView" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true"
            OnPageIndexChanging="gridView_PageIndexChanging" OnSorting="gridView_Sorting">
            <Columns>
                <asp:TemplateField HeaderText="Name" SortExpression="Name">
                    <ItemTemplate>
                        <asp:LinkButton runat="server" Text='<%# Eval("Name") %>' CommandArgument='<%# Eval("Id") %>' OnCommand="gridView_ItemClick" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Description" HeaderText="Description" SortExpression="Description" />
                <asp:BoundField DataField="Start" HeaderText="Start" SortExpression="Start" />
                <asp:BoundField DataField="End" HeaderText="End" SortExpression="End" />
                <asp:BoundField DataField="Elapsed" HeaderText="Elapsed" SortExpression="Elapsed" />
                <asp:BoundField DataField="TotalNodes" HeaderText="Total nodes" SortExpression="TotalNodes" />
            </Columns>
        </asp:GridView>
        <asp:TextBox ID="txtPerformanceData" runat="server" TextMode="MultiLine" Rows="30" Columns="120" />
    </form>
</body>
</html>
