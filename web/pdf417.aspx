<%@ Page Language="C#" %>
<%@ Import Namespace="OnBarcode.Barcode.ASPNET" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		PDF417WebStream.drawBarcode(Request, Response);
	}
</script>
