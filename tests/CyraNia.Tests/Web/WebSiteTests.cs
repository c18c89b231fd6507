using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace CyraNia.Tests.Web
{
    /// <summary>
    /// The ASP.NET parts as their host runs them: each site served by xsp (the stand-in start-up,
    /// stubs/Xsp) on 127.0.0.1 at a free port, asked over HTTP.
    /// </summary>
    public class WebSiteTests
    {
        static readonly string Root = FindRoot();

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "CyraNia.sln")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return dir;
        }

        const string ControlsPage = @"<%@ Page Language=""C#"" %>
<html><body><form id=""form1"" runat=""server"">
<asp:ScriptManager ID=""ScriptManager1"" runat=""server"" />
<cy:ImgEdit ID=""ImgEdit1"" runat=""server"" WebServiceUrl=""api"" OnOCRCompleted=""ocrCompleted"" />
<cy:ImgThumbnails ID=""ImgThumbnails1"" runat=""server"" Width=""120px"" OnThumbnailSelected=""thumbnailSelected"" />
<cy:ImgAnnotations ID=""ImgAnnotations1"" runat=""server"" OnAnnotationSelected=""annotationSelected"" />
<cy:ImgBarDecoder ID=""ImgBarDecoder1"" runat=""server"" WebServiceUrl=""api"" OnScanResult=""scanResult"" />
<cy:ImgBarCoder ID=""ImgBarCoder1"" runat=""server"" WebServiceUrl=""api"" OnEncodeFinished=""encodeFinished"" />
<cy:ImgScan ID=""ImgScan1"" runat=""server"" OnScanFinished=""scanFinished"" />
<cy:ImgScan ID=""ImgScan2"" runat=""server"" OnScanFinished=""scanFinished"" />
</form></body></html>";

        [Fact]
        public void WebFormsControls_RenderTheirElementsDescriptorsAndScripts()
        {
            string site = Path.Combine(Path.GetTempPath(), "cyrania-webforms-" + Guid.NewGuid().ToString("N"));
            CopyDirectory(Path.Combine(Root, "examples", "WebForms"), site);
            File.WriteAllText(Path.Combine(site, "Controls.aspx"), ControlsPage);
            try
            {
                using (XspSite xsp = new XspSite(site))
                {
                    string page = xsp.Get("/Controls.aspx").Body;

                    // Unlicensed: ImgEdit's key is empty, then the licence type (0) and .NET version.
                    Assert.Contains("<div id=\"ImgEdit1\">", page);
                    Assert.Matches(@"\$create\(CyraNia\.Web\.Imaging\.ImgEdit, \{[^}]*""licenseKey"":""0\d+""[^}]*""webServiceUrl"":""api""\}, \{""OCRCompleted"":ocrCompleted\}", page);
                    Assert.Contains("<div id=\"ImgThumbnails1\" style=\"width:120px;\">", page);
                    Assert.Contains("$create(CyraNia.Web.Imaging.ImgThumbnails, {\"licenseKeys\":\"0\"}, {\"thumbnailSelected\":thumbnailSelected}, null, $get(\"ImgThumbnails1\"))", page);
                    Assert.Contains("$create(CyraNia.Web.Imaging.ImgAnnotations, null, {\"annotationSelected\":annotationSelected}, null, $get(\"ImgAnnotations1\"))", page);
                    Assert.Contains("$create(CyraNia.Web.Imaging.ImgBarDecoder, {\"webServiceUrl\":\"api\"}, {\"onScanResult\":scanResult}, null, $get(\"ImgBarDecoder1\"))", page);
                    Assert.Contains("$create(CyraNia.Web.Imaging.ImgBarCoder, {\"webServiceUrl\":\"api\"}, {\"onEncodeFinished\":encodeFinished}, null, $get(\"ImgBarCoder1\"))", page);

                    // Each ImgScan: its element, its component (keyed by its own licence GUID) made
                    // before its own start-up script looks it up.
                    foreach (string id in new[] { "ImgScan1", "ImgScan2" })
                    {
                        Assert.Contains("<span id=\"" + id + "\"></span>", page);
                        int create = page.IndexOf("\"webServiceUrl\":null}, null, null, $get(\"" + id + "\"))");
                        int find = page.IndexOf("$find('" + id + "').set_ScanFinished('scanFinished')");
                        Assert.True(create > 0 && find > create, id);
                    }
                    Assert.Equal(2, Regex.Matches(page, @"\$create\(CyraNia\.Web\.Imaging\.ImgScan, \{""id"":""[0-9a-f-]{36}""").Count);

                    // Every script is included once, and each control's script registers the
                    // client type its descriptor names.
                    string[] sources = Regex.Matches(page, "<script src=\"([^\"]+)\"").Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToArray();
                    Assert.Equal(sources.Length, sources.Distinct().Count());
                    string scripts = string.Concat(sources.Select(src => xsp.Get(src).Body));
                    foreach (string control in new[] { "ImgEdit", "ImgThumbnails", "ImgAnnotations", "ImgBarDecoder", "ImgBarCoder", "ImgScan" })
                        Assert.Contains("registerClass(\"CyraNia.Web.Imaging." + control + "\"", scripts);
                }
            }
            finally
            {
                Directory.Delete(site, true);
            }
        }

        [Fact]
        public void MvcHelpers_UnlicensedAnswerWithTheirLicenceErrors()
        {
            using (XspSite xsp = new XspSite(Path.Combine(Root, "examples", "Mvc")))
            {
                string page = xsp.Get("/").Body;
                Assert.Contains("<div id=\"thumbnails\" style=\"border-width:1px;border-style:solid;width:120px;height:400px;\"></div>", page);
                Assert.Contains("new CyraNia.Web.Imaging.Mvc.ImgThumbnails('thumbnails', '');", page);
                Assert.Matches("<p id=\"thumbnailsLicenseError\">[^<]*CyraNia.Web.Imaging.Mvc.ImgThumbnails[^<]*</p>", page);
                string token = string.Concat(AssemblyName.GetAssemblyName(Path.Combine(Root, "examples", "Mvc", "bin", "CyraNia.Web.Imaging.Mvc.dll")).GetPublicKeyToken().Select(b => b.ToString("x2")));
                Assert.Contains("href=\"http://licensing.example/licensing/licenseerror/?p=MvcImgEdit&v=0.0.0.0&k=&s=" + token + "\"", page);
                string script = WebUtility.HtmlDecode(Regex.Match(page, "<script src=\"([^\"]+)\"").Groups[1].Value);
                Assert.Contains("CyraNia.Web.Imaging.Mvc.ImgThumbnails = function", xsp.Get(script).Body);
            }
        }

        [Fact]
        public void WebApiApplication_RoutesItsHomeAndTheApiPrefix()
        {
            using (XspSite xsp = new XspSite(Path.Combine(Root, "015_CyraNia")))
            {
                Assert.Contains("<code id=\"apiPrefix\">/api</code>", xsp.Get("/").Body);
                Response api = xsp.Get("/api/images");
                Assert.Equal(HttpStatusCode.NotFound, api.Status);
                Assert.StartsWith("application/json", api.ContentType);
                Assert.Contains("controller named 'images'", api.Body);
            }
        }

        static void CopyDirectory(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                CopyDirectory(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        class Response
        {
            public HttpStatusCode Status;
            public string ContentType, Body;
        }

        /// <summary>
        /// A site served by the xsp start-up stand-in for the life of the object.
        /// </summary>
        sealed class XspSite : IDisposable
        {
            readonly Process m_Process;
            readonly int m_Port;

            public XspSite(string root)
            {
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                m_Port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                ProcessStartInfo start = new ProcessStartInfo("mono",
                    "\"" + Path.Combine(Root, "stubs", "Xsp", "bin", "Release", "net48", "XspHost.exe") + "\" --address 127.0.0.1 --port " + m_Port + " --root \"" + root + "\" --nonstop");
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                m_Process = Process.Start(start);
                for (int i = 0; i < 300 && !Listening(); i++)
                    Thread.Sleep(100);
            }

            bool Listening()
            {
                try
                {
                    using (TcpClient client = new TcpClient("127.0.0.1", m_Port)) return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }

            public Response Get(string path)
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + m_Port + path);
                request.Timeout = 180000;
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    response = (HttpWebResponse)ex.Response;
                }
                using (response)
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    return new Response { Status = response.StatusCode, ContentType = response.ContentType, Body = reader.ReadToEnd() };
            }

            public void Dispose()
            {
                if (!m_Process.HasExited)
                    m_Process.Kill();
                m_Process.WaitForExit(10000);
                m_Process.Dispose();
            }
        }
    }
}
