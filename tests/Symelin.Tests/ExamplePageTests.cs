/*
 * Starts the example site as a separate bash process on a free loopback port, waits for its page
 * to answer, and checks the pager that page renders. The example directory is found by walking up
 * from the test's base directory until it contains example/run. The finally block sends the server
 * TERM and then waits for it to exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Symelin.Tests
{
    public class ExamplePageTests
    {
        [Fact]
        public void EmptyPageUrlBuildsLinksFromTheCurrentRequest()
        {
            string example = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(example, "example", "run")))
                example = Path.GetDirectoryName(example.TrimEnd(Path.DirectorySeparatorChar));
            example = Path.Combine(example, "example");

            // Binding port 0 lets the system pick a free port, which is released again so the
            // server can take it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            Process server = Process.Start(new ProcessStartInfo("bash", "run " + port) { WorkingDirectory = example, UseShellExecute = false });
            try
            {
                string url = "http://127.0.0.1:" + port + "/Default.aspx";
                string html = null;
                // Retries once a second; a failed request is rethrown only after three minutes
                // have passed or once the server process has exited.
                for (DateTime end = DateTime.Now.AddMinutes(3); html == null; Thread.Sleep(1000))
                {
                    try { html = new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString(url + "?page=3&k=x"); }
                    catch (WebException) { if (DateTime.Now > end || server.HasExited) throw; }
                }

                Assert.Contains("<li>Item 21</li>", html);
                Assert.Contains("<li>Item 30</li></ul>", html);
                Assert.DoesNotContain("Item 31<", html);
                Assert.Contains("第3页/共24页,共237条记录", html);
                // The page parameter is dropped from the query and appended last, so a request for
                // page=3&k=x yields links of the form k=x&amp;page=2.
                Assert.Contains("<a href=\"" + url + "?k=x&amp;page=2\">上一页</a>", html);
                Assert.Contains("<a href=\"" + url + "?k=x&amp;page=24\">末页</a>", html);
                Assert.Contains("location=\"" + url + "?k=x\\u0026page=\"+pageIndex;", html);
            }
            finally
            {
                Process.Start("kill", "-TERM " + server.Id).WaitForExit();
                server.WaitForExit(30000);
            }
        }
    }
}
