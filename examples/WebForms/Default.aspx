<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>CyraNia Web Forms controls</title></head>
<body>
  <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <cy:ImgEdit ID="ImgEdit1" runat="server" WebServiceUrl="api" ImageBorderColor="#808080" OnImageLoaded="imageLoaded" OnOCRCompleted="ocrCompleted" />
    <cy:ImgThumbnails ID="ImgThumbnails1" runat="server" Width="120px" Height="400px" OnThumbnailSelected="thumbnailSelected" />
    <cy:ImgAnnotations ID="ImgAnnotations1" runat="server" OnAnnotationSelected="annotationSelected" />
    <cy:ImgBarDecoder ID="ImgBarDecoder1" runat="server" WebServiceUrl="api" OnScanResult="scanResult" />
    <cy:ImgBarCoder ID="ImgBarCoder1" runat="server" WebServiceUrl="api" OnEncodeFinished="encodeFinished" />
    <cy:ImgScan ID="ImgScan1" runat="server" WebServiceUrl="api" OnScanFinished="scanFinished" />
  </form>
  <script type="text/javascript">
    function imageLoaded() {} function ocrCompleted() {} function thumbnailSelected() {} function annotationSelected() {}
    function scanResult() {} function encodeFinished() {} function scanFinished() {}
  </script>
</body>
</html>
