/*
 * Starts the web site through start.sh on two free loopback ports, waits until WebForm1.aspx
 * answers, then drives the page over HTTP the way a browser would. xUnit shares one SiteFixture
 * across all tests of WebForm1Tests, so a single running site serves every test and is killed once
 * at the end. Click re-posts a page's hidden form fields plus the clicked button, optionally as an
 * UpdatePanel partial postback. Rows flattens the rendered table into "key:cell|cell" strings, and
 * Expected builds the same shape for comparison.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace WHDG_1.Tests
{
    public class SiteFixture : IDisposable
    {
        public readonly string Url;
        private readonly Process _site;

        public SiteFixture()
        {
            // The script path climbs five directories up from the test output folder.
            ProcessStartInfo start = new ProcessStartInfo("bash", Path.Combine(AppContext.BaseDirectory, "../../../../../start.sh"));
            start.Environment["PORT"] = FreePort().ToString();
            start.Environment["FASTCGI_PORT"] = FreePort().ToString();
            Url = "http://127.0.0.1:" + start.Environment["PORT"] + "/WebForm1.aspx";
            _site = Process.Start(start);
            using HttpClient client = new HttpClient();
            // Polls once a second for up to 120 tries; if the site never answers, the constructor
            // still returns and the tests then fail on their own requests.
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    client.GetStringAsync(Url).Wait();
                    return;
                }
                catch (AggregateException)
                {
                    Thread.Sleep(1000);
                }
            }
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Process.Start("kill", _site.Id.ToString()).WaitForExit();
            _site.WaitForExit();
        }
    }

    public class WebForm1Tests : IClassFixture<SiteFixture>
    {
        /// <summary>
        /// A table whose only row is a keyless header with no cells flattens to this single ":"
        /// entry.
        /// </summary>
        private static readonly string[] EmptyGrid = { ":" };
        private readonly string _url;
        private readonly HttpClient _browser = new HttpClient();

        public WebForm1Tests(SiteFixture site)
        {
            _url = site.Url;
        }

        private string Open()
        {
            return _browser.GetStringAsync(_url).Result;
        }

        private string Click(string page, string button, HttpClient client = null, bool async = false)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // This relies on ASP.NET rendering hidden inputs with type, name, id and value in that
            // order; values are decoded so the post carries the raw view state.
            foreach (Match field in Regex.Matches(page, "type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                form[field.Groups[1].Value] = WebUtility.HtmlDecode(field.Groups[2].Value);
            }
            // ASP.NET identifies the clicked submit button by its name being present in the form.
            form[button] = button;
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, _url);
            if (async)
            {
                // Together with __ASYNCPOST and the X-MicrosoftAjax header, this makes ASP.NET
                // AJAX answer with a pipe-delimited update-panel delta instead of a full page.
                form["ScriptManager1"] = "UpdatePanel1|" + button;
                form["__ASYNCPOST"] = "true";
                request.Headers.Add("X-MicrosoftAjax", "Delta=true");
            }
            request.Content = new FormUrlEncodedContent(form);
            return (client ?? _browser).SendAsync(request).Result.Content.ReadAsStringAsync().Result;
        }

        private static string[] Rows(string page)
        {
            // For example, <tr data-key="3"><td>3</td><td>Value A 3</td></tr> becomes "3:3|Value A
            // 3", and the header row becomes ":Unique ID|Value A".
            return Regex.Matches(page, "<tr(?: data-key=\"([^\"]*)\")?>(.*?)</tr>", RegexOptions.Singleline)
                .Select(row => row.Groups[1].Value + ":" + string.Join("|", Regex.Matches(row.Groups[2].Value, "<t[hd]>(.*?)</t[hd]>").Select(cell => cell.Groups[1].Value)))
                .ToArray();
        }

        private static string[] Expected(string record)
        {
            // For "A" this gives 11 entries: ":Unique ID|Value A", then "0:0|Value A 0" through
            // "9:9|Value A 9".
            return Enumerable.Range(0, 10).Select(i => i + ":" + i + "|Value " + record + " " + i).Prepend(":Unique ID|Value " + record).ToArray();
        }

        [Fact]
        public void OpeningThePageShowsTheButtonsAndAnEmptyGridEvenAfterButtonA()
        {
            string page = Open();
            Assert.Contains("name=\"Button_A\"", page);
            Assert.Contains("name=\"Button_B\"", page);
            Assert.Equal(EmptyGrid, Rows(page));
            Assert.Equal(Expected("A"), Rows(Click(page, "Button_A")));
            // A fresh GET is not a postback, so the grid is empty again.
            Assert.Equal(EmptyGrid, Rows(Open()));
        }

        [Fact]
        public void ButtonAShowsTheTenRecordARowsThroughTheUpdatePanel()
        {
            string delta = Click(Open(), "Button_A", async: true);
            Assert.Contains("|updatePanel|UpdatePanel1|", delta);
            Assert.Equal(Expected("A"), Rows(delta));
        }

        [Fact]
        public void ButtonsSwitchTheGridBetweenRecordAAndRecordBOnOneSession()
        {
            string page = Click(Open(), "Button_A");
            page = Click(page, "Button_B");
            Assert.Equal(Expected("B"), Rows(page));
            Assert.Equal(Expected("A"), Rows(Click(page, "Button_A")));
        }

        [Fact]
        public void APostbackWithoutASessionStillLoadsTheClickedButtonsRows()
        {
            // Open still fetches the page with the cookie-holding client, but the post goes out
            // without cookies, so the server sees no session.
            HttpClient noSession = new HttpClient(new HttpClientHandler { UseCookies = false });
            Assert.Equal(Expected("B"), Rows(Click(Open(), "Button_B", noSession)));
        }
    }
}
