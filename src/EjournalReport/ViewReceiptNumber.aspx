<%@ Page Language="C#" Inherits="EjournalReport_ViewReceiptNumber" %>

<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Receipt Number</title>
</head>
<body>
    <asp:Label ID="lbError" runat="server" ForeColor="Red" />
    <br />
    <asp:Label ID="lbTable" runat="server" />
</body>
</html>
