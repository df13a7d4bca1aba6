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
