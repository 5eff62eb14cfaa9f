<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Login.aspx.cs" Inherits="Admin_Login" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Admin sign-in</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
User name <asp:TextBox ID="TextBox1" runat="server" /> Password <asp:TextBox ID="TextBox2" runat="server" TextMode="Password" /> <asp:Button ID="Button1" runat="server" Text="Sign in" OnClick="Button1_Click" />
</form>
</body>
</html>
