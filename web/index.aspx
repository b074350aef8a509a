<%@ Page Language="C#" %>
<%@ Register TagPrefix="barcode" Namespace="OnBarcode.Barcode.ASPNET" Assembly="OnBarcode" %>
<!DOCTYPE html>
<html>
<head><title>OnBarcode web-form controls</title></head>
<body>
	<p><barcode:LinearWebForm runat="server" Type="EAN13" Data="400638133393" X="2" /></p>
	<p><barcode:MicroPDF417WebForm runat="server" Data="MicroPDF417" X="2" /></p>
</body>
</html>
