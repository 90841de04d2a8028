<%@ Page Language="C#" Inherits="EjournalReport_HistoryOfCreateEJournalReport" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>

<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>History of Create E-Journal</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <div id="chkPermission" runat="server">
            <h3>History of Create E-Journal</h3>
            <table class="text">
                <tr>
                    <td>Shop</td>
                    <td><asp:DropDownList ID="ddListShop" runat="server" /></td>
                </tr>
                <tr>
                    <td>Start Date</td>
                    <td>
                        <asp:TextBox ID="txtStartDate" runat="server" />
                        <asp:Image ID="ImStartDate" runat="server" ImageUrl="~/images/calendar.gif" />
                        <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtStartDate" PopupButtonID="ImStartDate" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtStartDate" ErrorMessage="*" />
                    </td>
                </tr>
                <tr>
                    <td>End Date</td>
                    <td>
                        <asp:TextBox ID="txtEndDate" runat="server" />
                        <asp:Image ID="ImEndDate" runat="server" ImageUrl="~/images/calendar.gif" />
                        <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtEndDate" PopupButtonID="ImEndDate" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtEndDate" ErrorMessage="*" />
                    </td>
                </tr>
                <tr>
                    <td></td>
                    <td><asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" /></td>
                </tr>
            </table>
            <asp:Label ID="lbError" runat="server" ForeColor="Red" />
            <br />
            <asp:Label ID="lbTable" runat="server" />
        </div>
    </form>
</body>
</html>
