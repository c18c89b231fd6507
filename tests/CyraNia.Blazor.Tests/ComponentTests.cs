using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using Bunit;
using CyraNia.Blazor.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CyraNia.Tests.Blazor
{
    public class ComponentTests
    {
        /// <summary>
        /// Points NavigationManager.BaseUri at the local test handler.
        /// </summary>
        class LocalNavigationManager : NavigationManager
        {
            public LocalNavigationManager(string baseUri) { Initialize(baseUri, baseUri); }
        }

        [Fact]
        public async Task EachComponentRendersWithItsParametersAndInitialisesItsScript()
        {
            using var ctx = new BunitContext();
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            var viewer = ctx.JSInterop.SetupModule(i => i.Identifier == "Import");
            var thumbnails = ctx.JSInterop.SetupModule("./_content/CyraNia.Blazor.UI/ImgThumbnails.razor.js");
            var annotations = ctx.JSInterop.SetupModule("./_content/CyraNia.Blazor.UI/jsComponents/imgAnnotations.js");
            var barCoder = ctx.JSInterop.SetupModule("./ICCyraNiaModule.js");
            var barDecoder = ctx.JSInterop.SetupModule("./_content/CyraNia.Blazor.UI/imgbardecoder.js");
            var scanner = ctx.JSInterop.SetupModule(i => i.Identifier == "ICCyraNiaCore.addVirtualScriptTag");
            foreach (var module in new[] { viewer, thumbnails, annotations, barCoder, barDecoder, scanner })
                module.Mode = JSRuntimeMode.Loose;

            var edit = ctx.Render<ImgEdit>(p => p.Add(c => c.ID, "edit1").Add(c => c.Css, "viewer").Add(c => c.Style, "width:10px"));
            edit.MarkupMatches("<div id=\"edit1\" class=\"viewer\" style=\"width:10px\"></div>");
            var init = viewer.Invocations["initImage"].Single();
            Assert.Equal("edit1", init.Arguments[1]);
            Assert.Equal("http://localhost/api/ImageService", init.Arguments[2]);

            var thumbs = ctx.Render<ImgThumbnails>(p => p.Add(c => c.ID, "thumbs1").Add(c => c.ImgEditComponent, "edit1").Add(c => c.License, "KEY1#"));
            thumbs.MarkupMatches("<input id=\"thumbs1\" />");
            await thumbs.InvokeAsync(() => thumbs.Instance.InitializeControl());
            var thumbsInit = thumbnails.Invocations["ic_It_setDotnetObject"].Single();
            Assert.Equal(new object[] { "thumbs1", "edit1", "KEY1" }, thumbsInit.Arguments.Skip(1));

            var annotate = ctx.Render<ImgAnnotations>(p => p.Add(c => c.ImgEditComponent, "edit1"));
            await annotate.InvokeAsync(() => annotate.Instance.InitializeControl());
            Assert.Equal("edit1", annotations.Invocations["initializeComponent"].Single().Arguments[2]);

            var coder = ctx.Render<ImgBarCoder>(p => p.Add(c => c.ID, "coder1").Add(c => c.ImgEditComponent, "edit1").Add(c => c.License, "KEY2#"));
            await coder.InvokeAsync(() => coder.Instance.InitializeControl());
            Assert.Equal(new object[] { "coder1", "edit1", "KEY2" }, barCoder.Invocations["Initialize"].Single().Arguments.Skip(1));

            var decoder = ctx.Render<ImgBarDecoder>(p => p.Add(c => c.ID, "decoder1").Add(c => c.ImgEditComponent, "edit1").Add(c => c.License, "KEY3#"));
            await decoder.InvokeAsync(() => decoder.Instance.InitializeControl());
            Assert.Equal(new object[] { "decoder1", "edit1", "KEY3" }, barDecoder.Invocations["init"].Single().Arguments.Skip(1));

            var scan = ctx.Render<ImgScan>(p => p.Add(c => c.ID, "scan1").Add(c => c.ImgEditComponent, "edit1"));
            await scan.InvokeAsync(() => scan.Instance.InitializeControl());
            Assert.Equal(new object[] { "scan1", "edit1" }, scanner.Invocations["imgScanInitialize"].Single().Arguments.Skip(1).Take(2));
        }

        [Fact]
        public async Task ImgEditRequestCarriesMethodAndArgumentsToTheImageService()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var baseUri = $"http://127.0.0.1:{port}/";
            using var listener = new HttpListener();
            listener.Prefixes.Add(baseUri);
            listener.Start();

            using var ctx = new BunitContext();
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            ctx.Services.AddSingleton<NavigationManager>(new LocalNavigationManager(baseUri));
            var viewer = ctx.JSInterop.SetupModule(i => i.Identifier == "Import");
            viewer.Mode = JSRuntimeMode.Loose;
            var edit = ctx.Render<ImgEdit>(p => p.Add(c => c.ID, "edit1"));

            var received = listener.GetContextAsync();
            var tool = typeof(ImgEdit).GetMethod("ChangedPageFromTool", BindingFlags.Instance | BindingFlags.NonPublic);
            var request = edit.InvokeAsync(() => (Task)tool.Invoke(edit.Instance, new object[] { true, 90f, 640, 480, "RotateImage" }));

            var context = await received;
            string body;
            using (var reader = new StreamReader(context.Request.InputStream))
                body = await reader.ReadToEndAsync();
            var answer = Encoding.UTF8.GetBytes("{\"ChangesApplied\":true}");
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(answer);
            context.Response.Close();
            await request;

            Assert.Equal("POST", context.Request.HttpMethod);
            Assert.Equal("/api/ImageService/RotateImage", context.Request.Url.AbsolutePath);
            using var json = JsonDocument.Parse(body);
            Assert.True(json.RootElement.GetProperty("maintainRatio").GetBoolean());
            Assert.Equal(90, json.RootElement.GetProperty("value").GetSingle());
            Assert.Equal(640, json.RootElement.GetProperty("width").GetInt32());
            Assert.Equal(480, json.RootElement.GetProperty("height").GetInt32());
            // The service's answer goes back to the viewer: 0 is "changes applied".
            Assert.Equal(0, viewer.Invocations["afterRequestService"].Single().Arguments[1]);
        }

        [Fact]
        public async Task ImgEditObsoletePdfaFlagAsksTheViewerForPdfA1A()
        {
            using var ctx = new BunitContext();
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            var viewer = ctx.JSInterop.SetupModule(i => i.Identifier == "Import");
            viewer.Mode = JSRuntimeMode.Loose;
            var edit = ctx.Render<ImgEdit>(p => p.Add(c => c.ID, "edit1"));

#pragma warning disable CS0618
            await edit.InvokeAsync(() => edit.Instance.SavePDFAsPDFA = true);
            Assert.True(edit.Instance.SavePDFAsPDFA);
#pragma warning restore CS0618
            Assert.Equal(CyraNia.Blazor.Common.ICPDFConformanceType.PDFA1A, edit.Instance.SavePDFConformance);
            Assert.Equal(new object[] { "edit1", CyraNia.Blazor.Common.ICPDFConformanceType.PDFA1A }, viewer.Invocations["SetPdfConfType"].Single().Arguments);
        }

        [Fact]
        public async Task ImgBarCoderJoinsAResultSentInChunks()
        {
            using var ctx = new BunitContext();
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            var barCoder = ctx.JSInterop.SetupModule("./ICCyraNiaModule.js");
            barCoder.Mode = JSRuntimeMode.Loose;
            barCoder.Setup<CyraNia.Blazor.Models.ICChunkItem>("GetEncodedBarcode", i => (int)i.Arguments[2] == 0)
                .SetResult(new CyraNia.Blazor.Models.ICChunkItem { ID = "r1", Value = "{\"BarcodeWidth\":", TotalChunks = 2 });
            barCoder.Setup<CyraNia.Blazor.Models.ICChunkItem>("GetEncodedBarcode", i => (int)i.Arguments[2] == 1)
                .SetResult(new CyraNia.Blazor.Models.ICChunkItem { ID = "r1", Value = "40}", Offset = 1, TotalChunks = 2 });
            CyraNia.Blazor.ImgBarCoder.ICBarCoderResult result = null;
            var coder = ctx.Render<ImgBarCoder>(p => p.Add(c => c.ID, "coder1")
                .Add(c => c.OnEncodeFinished, (CyraNia.Blazor.ImgBarCoder.ICBarCoderEventArgs e) => result = e.BarCoderResult));

            await coder.InvokeAsync(() => coder.Instance.EncodeFinished(new CyraNia.Blazor.Models.ICChunkItem { ID = "r1", TotalChunks = 2 }));

            coder.WaitForAssertion(() => Assert.Equal(40, result?.BarcodeWidth));
            Assert.Equal(2, barCoder.Invocations["GetEncodedBarcode"].Count);
        }

        [Fact]
        public async Task ImgBarCoderKeepsTheResultOfAVoidEncode()
        {
            using var ctx = new BunitContext();
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            var barCoder = ctx.JSInterop.SetupModule("./ICCyraNiaModule.js");
            barCoder.Mode = JSRuntimeMode.Loose;
            barCoder.Setup<CyraNia.Blazor.Models.ICChunkItem>("EncodeBarcode", _ => true)
                .SetResult(new CyraNia.Blazor.Models.ICChunkItem { ID = "r1", Value = "{\"BarcodeWidth\":40}", TotalChunks = 1 });
            var coder = ctx.Render<ImgBarCoder>(p => p.Add(c => c.ID, "coder1"));

            await coder.InvokeAsync(() => coder.Instance.EncodeBarcode(CyraNia.Blazor.ImgBarcodes.ICImageBarcodeType.AUTO, "12345", 40, 20));

            Assert.Equal(40, coder.Instance.EncodedBarcodeResult?.BarcodeWidth);
        }
    }
}
