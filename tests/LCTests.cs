/*
 * Exercises the LC helpers against a live frame loop: HTTP requests to a loopback HttpListener,
 * the connection type read from the reachability, the masked number types, joined completion
 * callbacks and timestamped debug lines. Callbacks that complete later are awaited through Wait,
 * which keeps running Host.Frame with Play.Frame until the callback has fired. Tests that change
 * static settings (reachability, isDebug) set them back in a finally block, so later tests find
 * the values they expect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using LC;
using UnityEngine;
using Xunit;

public class LCTests
{
    /// <summary>
    /// Binding to port 0 lets the OS choose an unused loopback port. The listener is stopped at
    /// once, so the number can be given to a server or used as an address where nothing listens.
    /// </summary>
    static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>
    /// Runs frames, a little apart, until the condition holds or a few seconds have passed.
    /// </summary>
    static bool Wait(Func<bool> done)
    {
        // Runs up to 500 rounds of one frame and a 10 ms sleep, which is roughly five seconds plus
        // frame time. When i reaches 500 the loop condition stops before calling done, so the
        // return checks it again and a result that arrived on the last frame still counts.
        for (int i = 0; i < 500 && !done(); i++)
        {
            Host.Frame(Play.Frame);
            Thread.Sleep(10);
        }
        return done();
    }

    static string Front(DateTime utc)
    {
        // Builds the expected start of a debug line: UTC time as HH:mm:ss, then "U(", the same
        // instant in local time, then "L) => ". For a zone two hours ahead this gives
        // 09:15:02U(11:15:02L) => .
        return utc.ToString("HH:mm:ss") + "U(" + utc.ToLocalTime().ToString("HH:mm:ss") + "L) => ";
    }

    [Fact]
    public void RestApiSendsGetAndPostToALocalServerAndCallsEveryJoinedCallback()
    {
        Play.Launch();
        string url = "http://127.0.0.1:" + FreePort() + "/";
        HttpListener server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        List<HttpListenerRequest> requests = new List<HttpListenerRequest>();
        List<string> bodies = new List<string>();
        // The server loop runs on a pool thread. GetContext throws once server.Close is called in
        // the finally block, and that is the only way the loop ends.
        Task serving = Task.Run(() =>
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = server.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                // The body is read before the lock is taken, so the lock guards only the two list
                // appends that the test thread reads.
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                lock (requests)
                {
                    requests.Add(context.Request);
                    bodies.Add(body);
                }
                // Every reply is "pong" plus the request method and carries an X-Test header, so
                // each callback shows which request it answered.
                byte[] answer = System.Text.Encoding.UTF8.GetBytes("pong " + context.Request.HttpMethod);
                context.Response.AddHeader("X-Test", "local");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        });
        try
        {
            List<string> got = new List<string>();
            Hashtable headers = null;
            // first also keeps the header table. The later lookup under "X-TEST" shows the header
            // is found under its upper-case name.
            LCRestAPIResultCallback first = (type, www, text, table) => { got.Add("first " + type + " " + text); headers = table; };
            LCRestAPIResultCallback second = (type, www, text, table) => got.Add("second " + type + " " + text);
            Hashtable query = new Hashtable { { "name", "cat & donut" } };
            // JoinCallback combines both handlers, so one GET must produce two calls, first and
            // then second.
            LCRestAPI.SendByHTTPGet(url + "score", LCRestAPI.JoinCallback(first, second), query);
            Assert.True(Wait(() => got.Count == 2));
            Assert.Equal(new[] { "first Success pong GET", "second Success pong GET" }, got);
            Assert.Equal("local", headers["X-TEST"]);
            Assert.Equal("/score", requests[0].Url.AbsolutePath);
            // The space and the ampersand in the value arrive intact, so the value was encoded and
            // the query was not split at the &.
            Assert.Equal("cat & donut", requests[0].QueryString["name"]);

            got.Clear();
            Hashtable form = new Hashtable { { "score", "12 & 3" } };
            LCRestAPI.SendByHTTPPost(url + "post", first, query, form);
            Assert.True(Wait(() => got.Count == 1));
            Assert.Equal("first Success pong POST", got[0]);
            Assert.Equal("POST", requests[1].HttpMethod);
            Assert.Equal("cat & donut", requests[1].QueryString["name"]);
            Assert.StartsWith("application/x-www-form-urlencoded", requests[1].ContentType);
            // The form body is parsed like a query string. Getting "12 & 3" back means the
            // ampersand inside the field was encoded as well.
            Assert.Equal("12 & 3", HttpUtility.ParseQueryString(bodies[1])["score"]);
            Play.NoExceptions();
        }
        finally
        {
            // Closing the listener unblocks GetContext and ends the serving task. The wait is
            // limited to one second so a stuck task cannot hold up the run.
            server.Close();
            serving.Wait(1000);
        }
    }

    [Fact]
    public void RestApiGivesErrorWhereNothingListens()
    {
        Play.Launch();
        LCRestAPIResultType result = LCRestAPIResultType.NotUsed;
        string text = null;
        // A freshly freed port with no listener makes the connection fail. The callback still
        // fires, with Error and a non-empty message.
        LCRestAPI.SendByHTTPGet("http://127.0.0.1:" + FreePort() + "/", (type, www, message, table) => { result = type; text = message; });
        Assert.True(Wait(() => text != null));
        Assert.Equal(LCRestAPIResultType.Error, result);
        Assert.NotEqual("", text);
    }

    [Fact]
    public void ConnectionTypeFollowsTheReachability()
    {
        try
        {
            // internetReachability is assigned directly here. LAN maps to Wifi, carrier data maps
            // to LTE, and not reachable maps to Disconnect.
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Assert.Equal(LCRestAPIConnectionType.Wifi, LCRestAPI.connectionType);
            Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
            Assert.Equal(LCRestAPIConnectionType.LTE, LCRestAPI.connectionType);
            Application.internetReachability = NetworkReachability.NotReachable;
            Assert.Equal(LCRestAPIConnectionType.Disconnect, LCRestAPI.connectionType);
        }
        finally
        {
            // Reachability is static, so it is set back to LAN for later tests whatever the
            // asserts did.
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    [Fact]
    public void MaskedValuesGiveBackTheirValuesAndArithmetic()
    {
        // The masked types must read back their values and follow plain int arithmetic. For
        // example, 1234567 / -89 is -13871.5, which truncates toward zero to -13871, and
        // default(LCInt) must still read as 0.
        LCInt a = 1234567, b = -89;
        Assert.Equal(1234567, (int)a);
        Assert.Equal(1234478, (int)(a + b));
        Assert.Equal(1234656, (int)(a - b));
        Assert.Equal(-178, (int)(b * 2));
        Assert.Equal(-13871, (int)(a / b));
        a++;
        Assert.Equal(1234568, (int)a);
        Assert.True(new LCInt(5) == 5);
        Assert.True(new LCInt(5).Equals(new LCInt(5)));
        Assert.Equal(0, (int)default(LCInt));

        LCFloat f = 3.25f;
        Assert.Equal(3.25f, (float)f);
        Assert.Equal(-0.001f, (float)new LCFloat(-0.001f));
        Assert.Equal(10f, (float)(new LCFloat(7f) + 3f));
        LCFloat half = 0.5f;
        Assert.Equal(1f, (float)(half + half));
        Assert.Equal(1.5f, (float)(new LCFloat(3f) * half));
        Assert.Equal(6.5f, (float)(f / half));
        Assert.True(f != 3.75f && !(f == 3.75f));
        f++;
        Assert.Equal(4.25f, (float)f);
        Assert.Equal(0f, (float)default(LCFloat));

        LCDouble d = -1234.5678901234;
        Assert.Equal(-1234.5678901234, (double)d);
        Assert.Equal(double.MaxValue, (double)new LCDouble(double.MaxValue));
        Assert.Equal(42.0, (double)(new LCDouble(6.0) * 7.0));
        LCDouble quarter = 0.25;
        Assert.Equal(0.5, (double)(quarter + quarter));
        Assert.Equal(0.125, (double)(quarter * 0.5));
        // Division can drift in the last digits, so the double checks use 9-digit precision:
        // -1234.5678901234 / 0.25 = -4938.2715604936.
        Assert.Equal(-4938.2715604936, (double)(d / quarter), 9);
        Assert.True(new LCDouble(1.2) != 1.9 && !(new LCDouble(1.2) == 1.9));
        d--;
        Assert.Equal(-1235.5678901234, (double)d, 9);
        Assert.Equal(0.0, (double)default(LCDouble));
    }

    [Fact]
    public void JoinRequestCallsBackTrueOnceAllSucceedAndFalseOnceOnTheFirstFailure()
    {
        List<bool> results = new List<bool>();
        LCCallbackOnFinish[] finish = new LCCallbackOnFinish[3];
        // JoinRequest gives each request a finish delegate. These lambdas only capture the
        // delegates, so the test can fire them in any order.
        LCCallback.JoinRequest(ok => results.Add(ok), f => finish[0] = f, f => finish[1] = f, f => finish[2] = f);
        // Success comes only after all three have reported true, in any order. The later false
        // from finish[0] is ignored, so exactly one true is recorded.
        finish[0](true);
        finish[2](true);
        Assert.Empty(results);
        finish[1](true);
        finish[0](false);
        Assert.Equal(new[] { true }, results);

        results.Clear();
        LCCallback.JoinRequest(ok => results.Add(ok), f => finish[0] = f, f => finish[1] = f);
        // The first false settles the join at once, and any later true or false adds nothing.
        finish[1](false);
        finish[0](true);
        finish[0](false);
        Assert.Equal(new[] { false }, results);

        results.Clear();
        // With no requests, JoinRequest never calls back.
        LCCallback.JoinRequest(ok => results.Add(ok));
        Assert.Empty(results);
    }

    [Fact]
    public void DebugLinesCarryUtcAndLocalTimeAndIsDebugSilencesLog()
    {
        Play.Launch();
        // The log is cleared so that Play.Log index 0 is this test's first line.
        Play.Log.Clear();
        try
        {
            DateTime before = DateTime.UtcNow;
            LCDebug.Log("hello");
            LCDebug.LogWarning("careful");
            DateTime after = DateTime.UtcNow;
            // The clock's second may change between the two calls, so the line may carry either
            // timestamp.
            Assert.Contains(Play.Log[0], new[] { "Log: " + Front(before) + "hello", "Log: " + Front(after) + "hello" });
            Assert.Matches(@"^Warning: \d\d:\d\d:\d\dU\(\d\d:\d\d:\d\dL\) => careful$", Play.Log[1]);

            // With isDebug false, Log and LogError write nothing but CoreLog still writes, which
            // leaves three lines.
            LCDebug.isDebug = false;
            LCDebug.Log("quiet");
            LCDebug.LogError("quiet");
            LCDebug.CoreLog("core");
            Assert.Equal(3, Play.Log.Count);
            Assert.EndsWith("=> core", Play.Log[2]);
        }
        finally
        {
            // isDebug is static, so it is switched back on for later tests.
            LCDebug.isDebug = true;
        }
    }
}
