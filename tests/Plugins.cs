using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using AuctionFinderBar;
using WebSearchTools;

// Test helpers: the build folder the toolbar loads its plug-ins from, and the web API
// replacement's data file, from which the expected rows and totals are computed.
static class Plugins
{
    public static readonly string BuildDir = Path.GetDirectoryName(typeof(Toolbar).Assembly.Location);

    // Each plug-in numbers its instances from a static counter; a new browser process starts it at 0.
    public static void ResetInstanceCounters()
    {
        foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name.StartsWith("WebSearch")))
        {
            asm.GetType("WebSearchTools.SearchProc")?.GetField("m_idx_counter", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, 0);
        }
    }

    public static CSearchManager Manager()
    {
        ResetInstanceCounters();
        var manager = new CSearchManager();
        manager.RegisterDLL(BuildDir);
        return manager;
    }

    public static CSearchPageInfo Conditions(string keyword, int genre)
    {
        var info = new CSearchPageInfo();
        info.ParamSet("G_KEYWORD", keyword);
        info.ParamSet("G_CATEGORY", genre);
        return info;
    }

    // Rows of items.tsv for one site: mall, category, title, price, bids, buynow, hours, seller, biddate.
    public static List<string[]> Items(string mall, string word)
    {
        return File.ReadAllLines(Path.Combine(BuildDir, "items.tsv")).Where(l => !l.StartsWith("#")).Skip(1)
            .Select(l => l.Split('\t')).Where(f => f[0] == mall && f[2].Contains(word)).ToList();
    }

    public static DataRow[] Rows(DataSet data, int mallId)
    {
        return data.Tables[0].Select("MallID = " + mallId);
    }
}

// The browser host example (stubs/BrowserHost) as a user starts it: a window whose stand-in
// browser sites the BHO, which shows the toolbar band, then navigates to the given URLs.
sealed class Host : IDisposable
{
    public const string Startup = "http://plugin.toolbar-vendor.example/startup/";
    public readonly HostWindow Window;
    public readonly SHDocVw.WebBrowserClass Browser;

    public Host(params string[] urls)
    {
        Plugins.ResetInstanceCounters();
        Window = new HostWindow(urls);
        Browser = Field<SHDocVw.WebBrowserClass>(Window, "mBrowser");
        Window.Show();
        System.Windows.Forms.Application.DoEvents();
    }

    public Toolbar Bar { get { return Field<Toolbar>(Window, "mBand"); } }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public void Dispose()
    {
        Window.Close();
        Window.Dispose();
    }
}

// What the vendor API's stand-in recorded (stubs/with-webapi passes its log file as WEBAPI_LOG).
static class VendorLog
{
    static string[] Lines()
    {
        string path = Environment.GetEnvironmentVariable("WEBAPI_LOG");
        return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
    }

    public static int Mark()
    {
        return Lines().Length;
    }

    // The log is sent in the background, so this waits a little for the line to arrive.
    public static string Since(int mark, string action)
    {
        for (int i = 0; i < 50; i++)
        {
            string line = Lines().Skip(mark).FirstOrDefault(l => l.Contains("action=" + action + "&"));
            if (line != null)
                return System.Web.HttpUtility.UrlDecode(line);
            System.Threading.Thread.Sleep(100);
        }
        return null;
    }
}
