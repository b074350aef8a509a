<%@ Page Language="C#" %>
<%@ Import Namespace="OnBarcode.Barcode.ASPNET" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		QRCodeWebStream.drawBarcode(Request, Response);
	}
</script>
