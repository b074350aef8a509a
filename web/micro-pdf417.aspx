<%@ Page Language="C#" %>
<%@ Import Namespace="OnBarcode.Barcode.ASPNET" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		MicroPDF417WebStream.drawBarcode(Request, Response);
	}
</script>
