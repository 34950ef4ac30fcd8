/*
 * Checks the configuration and helper services. A Configurator scene object supplies the running
 * package's name, its platform keys and its bundle data, and PlatformEnabler objects stay active
 * only for the platform the host runs. Loom hands work from worker threads to the main thread on
 * the next frame. The country lookup is served by a local HTTP server that HTTP_PROXY points at.
 */
using System.Threading;
using TMPro;
using UnityEngine;
using Xunit;

public class ConfigurationTests : TestBase
{
    [Fact]
    public void SceneShowsTheRunningPackagesConfigurationAndPlatformObjects()
    {
        Object.Instantiate(Resources.Load<GameObject>("Data/Configurator")).GetComponent<Configurator>();
        var title = new GameObject().AddComponent<ConfiguratorName>();
        title.label = title.gameObject.AddComponent<TextMeshProUGUI>();
        var android = new GameObject().AddComponent<PlatformEnabler>();
        android.platform = RuntimePlatform.Android;
        var ios = new GameObject().AddComponent<PlatformEnabler>();
        ios.platform = RuntimePlatform.IPhonePlayer;
        Host.Step(0.02f);

        Assert.Equal("Racing", title.label.text);
        Assert.False(android.gameObject.activeSelf);
        // The test expects the host to run as IPhonePlayer, so only the iOS enabler stays active.
        Assert.True(ios.gameObject.activeSelf);
        Assert.Equal("appodeal-key", Configurator.Instance.PlatformConfiguration.appodealKey);
        Assert.Equal("1.0", BundleUtilities.BundleVersion);
        Assert.Equal(1, BundleUtilities.BundleVersionCode);
        Assert.True(UnityExtensions.IsAppInstalled("com.example.racing"));
        Assert.False(UnityExtensions.IsAppInstalled("com.other.app"));
    }

    [Fact]
    public void UnknownBundleAndPlatformGetNewEntriesOnce()
    {
        var cfg = new GameObject().AddComponent<Configurator>();
        cfg.configurations = new System.Collections.Generic.List<Configuration>();
        var c = cfg.GetConfiguration("com.unknown");
        // An unknown bundle gets a new configuration once; the second lookup returns the same
        // instance.
        Assert.Same(c, cfg.GetConfiguration("com.unknown"));
        // A new configuration starts with three platform entries, and asking for WSAPlayerARM adds
        // a fourth only on the first request.
        Assert.Equal(3, c.platformConfigs.Count);
        var wsa = c.GetPlatformConfig(RuntimePlatform.WSAPlayerARM);
        Assert.Same(wsa, c.GetPlatformConfig(RuntimePlatform.WSAPlayerARM));
        Assert.Equal(4, c.platformConfigs.Count);
        // The store URL uses the running package id, not the bundle id that was looked up.
        Assert.Equal("http://play.google.com/store/apps/details?id=com.example.racing", c.URL);
    }

    [Fact]
    public void LoomRunsWorkerResultsOnTheMainThreadNextFrame()
    {
        new GameObject().AddComponent<Loom>();
        // -1 marks that the queued action has not run yet.
        int mainThread = Thread.CurrentThread.ManagedThreadId, ranOn = -1;
        var queued = new ManualResetEventSlim();
        Loom.RunAsync(() => { Loom.QueueOnMainThread(() => ranOn = Thread.CurrentThread.ManagedThreadId); queued.Set(); });
        // Waits up to 5 seconds for the worker to queue its action, so the checks below do not
        // race the thread.
        Assert.True(queued.Wait(5000));
        // Queuing alone runs nothing; the action waits for the next main-thread frame.
        Assert.Equal(-1, ranOn);
        Host.Step(0.02f);
        Assert.Equal(mainThread, ranOn);
    }

    [Fact]
    public void CountryLookupReadsTheAnswerOfTheServerThatHttpProxyPointsAt()
    {
        // A local server answers in place of the address the code names; HTTP_PROXY points at it.
        var server = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        // Port 0 lets the system pick a free port, which is read from LocalEndpoint once the
        // server has started.
        server.Start();
        string requestLine = null;
        var serving = System.Threading.Tasks.Task.Run(() =>
        {
            using (var client = server.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                var reader = new System.IO.StreamReader(stream);
                requestLine = reader.ReadLine();
                // Reads and drops header lines up to the blank line that ends the request headers.
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                var body = "{\"status\":\"success\",\"country\":\"Testland\",\"countryCode\":\"TL\",\"city\":\"Here\"}";
                // Content-Length equals body.Length because the body is ASCII, one byte per
                // character; "Connection: close" ends the exchange after this one answer.
                var answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                stream.Write(answer, 0, answer.Length);
            }
        });
        // The old value is kept so that the finally block can restore it for other tests.
        var proxy = System.Environment.GetEnvironmentVariable("HTTP_PROXY");
        System.Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + ((System.Net.IPEndPoint)server.LocalEndpoint).Port);
        try
        {
            new GameObject("Loom").AddComponent<Loom>();
            Country country = null;
            CountryUtils.GetCountryInformation(c => country = c);
            // Polls for up to 500 frames, sleeping 5 ms each time, so that the worker's request
            // can finish and the Loom queue can deliver the result.
            for (int i = 0; i < 500 && country == null; i++) { Host.Step(0.02f); Thread.Sleep(5); }

            // A request sent through a proxy names the full URL in its request line, which lets
            // the test see which address the code asked for.
            Assert.StartsWith("GET http://ip-api.com/json", requestLine);
            Assert.True(country.IsValid);
            Assert.Equal("TL", country.countryCode);
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("HTTP_PROXY", proxy);
            server.Stop();
        }
    }
}
