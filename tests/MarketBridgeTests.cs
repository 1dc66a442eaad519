// The promo plugin's job: MarketBridge on InitScene's SceneLoader fetches each app's store page and icon from a local server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PromoPlugin;
using UnityEngine;
using Xunit;

public class MarketBridgeTests : IDisposable
{
	readonly HttpListener server = new HttpListener();
	readonly Dictionary<string, byte[]> site = new Dictionary<string, byte[]>(); // page by app alias, icon by path
	/// <summary>
	/// Serve appends to this from a pool thread and the test thread reads it, so both sides lock
	/// it; time is the game's Time.time when the request arrived.
	/// </summary>
	readonly List<(string url, float time)> hits = new List<(string, float)>();
	/// <summary>
	/// Keyed by bundle, so a second report for the same bundle overwrites the first and Count
	/// counts distinct apps.
	/// </summary>
	readonly Dictionary<string, PackageData> got = new Dictionary<string, PackageData>();
	/// <summary>
	/// Kept so Dispose can remove the same delegate from the static event; a leftover handler would
	/// keep writing into a finished test's dictionary.
	/// </summary>
	readonly MarketBridge.Action onData;
	readonly CultureInfo culture = CultureInfo.CurrentUICulture;
	readonly MarketBridge bridge;

	public MarketBridgeTests()
	{
		Play.Start();
		bridge = Engine.Find("SceneLoader").GetComponent<MarketBridge>();
		PromoModule.debug = false;
		PrimarySettings.receive_app_name = true;
		// HttpListener prefixes need an explicit port, so a TcpListener on port 0 asks the system
		// for a free one and then releases it.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string address = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server.Prefixes.Add("http://" + address + "/");
		server.Start();
		// Not awaited: the loop runs until Dispose closes the listener.
		Task.Run(Serve);
		// The page's icon src is protocol-relative at icons.test, so icon requests reach this same
		// listener.
		WWW.hosts["play.google.com"] = WWW.hosts["icons.test"] = address;
		onData = (bundle, data) => got[bundle] = data;
		MarketBridge.OnDataReceived += onData;
	}

	public void Dispose()
	{
		MarketBridge.OnDataReceived -= onData;
		CultureInfo.CurrentUICulture = culture;
		// Closing makes the pending GetContextAsync throw, which ends Serve at its catch.
		server.Close();
		WWW.hosts.Remove("play.google.com");
		WWW.hosts.Remove("icons.test");
	}

	async Task Serve()
	{
		while (true)
		{
			HttpListenerContext c;
			try { c = await server.GetContextAsync(); } catch { return; }
			lock (hits) hits.Add((c.Request.RawUrl, Time.time));
			// A store page is keyed by its id query value, e.g. "/store/apps/details?id=one&hl=de"
			// gives "one"; anything else is keyed by its raw URL, e.g. "/one=w300".
			string key = c.Request.Url.AbsolutePath == "/store/apps/details" ? c.Request.QueryString["id"] : c.Request.RawUrl;
			byte[] body;
			lock (site) site.TryGetValue(key, out body);
			// An unknown key gets a 404 with an empty body; the "missing" and "three" aliases in
			// the tests rely on this.
			c.Response.StatusCode = body == null ? 404 : 200;
			if (body != null) c.Response.OutputStream.Write(body);
			c.Response.Close();
		}
	}

	// A store page with the name and icon markers; the icon a PNG header of that width at the address's path.
	void App(string alias, string name, string icon, int width)
	{
		lock (site)
		{
			site[alias] = Encoding.UTF8.GetBytes("<html><div class=\"id-app-title\" tabindex=\"0\">" + name
				+ "</div><img class=\"cover-image\" src=\"//icons.test/" + icon + "\" alt=\"\"></html>");
			// The icon is served with "=w300-rw" turned into "=w300", so "one=w300-rw" is only
			// found at "/one=w300" and "three" at "/three". The width goes in as two big-endian
			// bytes: 300 gives 1, 44 and 512 gives 2, 0.
			site["/" + icon.Replace("=w300-rw", "=w300")] = new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82,
				0, 0, (byte)(width >> 8), (byte)width, 0, 0, 0, 64 };
		}
	}

	/// <summary>
	/// "one" becomes PackageInfo("com.example.one", "one"); the bundle is the key in got.
	/// </summary>
	static PackageInfo[] Apps(params string[] aliases) => aliases.Select(a => new PackageInfo("com.example." + a, a)).ToArray();

	// Frames until that many reports came, each frame followed by 10 ms for the server to take what it sent.
	void RunUntil(int reports) => Assert.True(Play.Until(() => { Thread.Sleep(10); return got.Count >= reports; }));

	/// <summary>
	/// A snapshot of the store-page URLs in arrival order, taken under the lock.
	/// </summary>
	string[] Pages() { lock (hits) return hits.Where(h => h.url.StartsWith("/store")).Select(h => h.url).ToArray(); }

	[Fact]
	public void EnqueItemsFetchesEachAppsNameAndIconAPageEveryTenthOfASecond()
	{
		// With a German UI culture the bridge adds hl=de to each page URL.
		CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
		App("one", "First App", "one=w300-rw", 300);
		App("two", "Second App", "two=w300-rw", 512);
		App("three", "Third App", "three", 100);
		float start = Time.time;

		bridge.EnqueItems(Apps("one", "two", "three"), 0, true);
		// Each frame waits for the server to get every page due by then, so a page's time is the frame that sent it.
		Assert.True(Play.Until(() =>
		{
			// Pages due by now are floor(elapsed / 0.1) + 1, at most 3, e.g. 2 at elapsed 0.1. The
			// 1e-4 keeps a Time.time just under 0.1 from flooring to 0. The spin gives up after
			// 2000 ms without failing.
			SpinWait.SpinUntil(() => Pages().Length >= Math.Min(3, (int)((Time.time - start + 1e-4f) / 0.1f) + 1), 2000);
			Thread.Sleep(10);
			return got.Count >= 3;
		}, 5));

		Assert.Equal(new[] { "/store/apps/details?id=one&hl=de", "/store/apps/details?id=two&hl=de", "/store/apps/details?id=three&hl=de" }, Pages());
		for (int i = 0; i < 3; i++)
		{
			// Each page's arrival, less its slot of 0.1 s times its index.
			float late = hits.First(h => h.url.Contains("id=" + new[] { "one", "two", "three" }[i])).time - start - 0.1f * i;
			Assert.InRange(late, -0.001f, 0.017f); // in the frame its delay ends
		}
		Assert.Contains(hits, h => h.url == "/one=w300");
		foreach (var (alias, name, width) in new[] { ("one", "First App", 300), ("two", "Second App", 512), ("three", "Third App", 100) })
		{
			PackageData d = got["com.example." + alias];
			Assert.Equal(("com.example." + alias, alias, name), (d.app_bundle, d.app_alias, d.app_name));
			Assert.Equal(width, d.app_icon.width);
		}
	}

	[Fact]
	public void PageWithoutMarkersOrFailedRequestReportsNoNameNoIconAndNarrowIconIsDropped()
	{
		PromoModule.debug = true;
		lock (site) site["plain"] = Encoding.UTF8.GetBytes("<html>no markers here</html>");
		App("narrow", "Narrow App", "narrow=w300-rw", 99);

		bridge.EnqueItems(Apps("plain", "missing", "narrow"));
		RunUntil(3);

		// Sorted, because this test does not check their order.
		Assert.Equal(new[] { "/store/apps/details?id=missing", "/store/apps/details?id=narrow", "/store/apps/details?id=plain" }, Pages().OrderBy(p => p));
		foreach (string alias in new[] { "plain", "missing" })
			Assert.Equal(("", null), (got["com.example." + alias].app_name, got["com.example." + alias].app_icon));
		// The 99-wide icon is downloaded but reported as null, while a 100-wide one is kept in the
		// first test.
		Assert.Equal(("Narrow App", null), (got["com.example.narrow"].app_name, got["com.example.narrow"].app_icon));
		Assert.Contains(hits, h => h.url == "/narrow=w300");
		Assert.Contains("[warning] PromoModule: Request error=404 Not Found\nURL=https://play.google.com/store/apps/details?id=missing", Engine.Logs);
		Assert.Contains(Engine.Logs, l => l.StartsWith("[warning] PromoModule: Request error URL= error = "));
	}

	[Fact]
	public void BatchAskedWhileOneIsInProgressDoesNothingUntilEveryDownloadHasEnded()
	{
		App("one", "First App", "one", 300);
		App("two", "Second App", "two", 300);
		PromoModule.debug = true;
		bridge.EnqueItems(Apps("one", "missing"));
		// Debug is on, so this refused call logs the in-progress count: 2, for the first batch's
		// two apps.
		bridge.EnqueItems(Apps("two"));
		PromoModule.debug = false;
		bridge.EnqueItems(Apps("two"));
		RunUntil(2);
		// Single shows that the refusal with debug off logged nothing.
		Assert.Single(Engine.Logs, "[log] PromoModule: There still 2 downloads in progress");
		Assert.DoesNotContain("/store/apps/details?id=two", Pages());

		// Once every download has ended, a new batch is accepted.
		bridge.EnqueItems(Apps("three"));
		// "three" has no page in site, so it gets a 404 and an empty name.
		RunUntil(3);
		Assert.Equal("", got["com.example.three"].app_name);
	}
}
