<%@ Page Language="C#" AutoEventWireup="true" Inherits="WSEnum.Status" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>WSEnum transfers</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="Panel1" runat="server">
            <asp:GridView ID="GridView1" runat="server" DataSourceID="ObjectDataSource1" AutoGenerateColumns="False">
                <Columns>
                    <asp:BoundField DataField="Key" HeaderText="Key" />
                    <asp:BoundField DataField="FileName" HeaderText="File" />
                    <asp:BoundField DataField="Position" HeaderText="Position" />
                    <asp:BoundField DataField="Status" HeaderText="Status" />
                    <asp:BoundField DataField="Expires" HeaderText="Expires" />
                </Columns>
            </asp:GridView>
            <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="WSEnum.StatusProvider" SelectMethod="ToArray" />
        </asp:Panel>
    </form>
</body>
</html>
