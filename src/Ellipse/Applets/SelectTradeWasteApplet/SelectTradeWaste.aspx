<%@ Page Language="C#" Inherits="Welririx.Billing.SelectTradeWaste" %>
<html>
<body>
  <form runat="server">
    <asp:Label ID="lblSelectAll" runat="server" Text="Select All" />
    <asp:GridView ID="grdTradeWasteType" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundField AccessibleHeaderText="gcTradeWasteFieldKey" DataField="TradeWasteFieldKey" Visible="false" />
        <asp:BoundField AccessibleHeaderText="gcDescription" DataField="Description" HeaderText="Trade Waste Type" />
      </Columns>
    </asp:GridView>
    <asp:Button ID="btnSelectAll" runat="server" Text="Select All" CommandName="OnClickSelectAll" />
    <asp:Button ID="btnSelect" runat="server" Text="OK" CommandName="OnClickSelect" />
  </form>
</body>
</html>
