using System;
using System.IO;
using System.Reflection;
using WebSearchTools;
using Xunit;

// Rules inside the plug-ins that a page or a response reaches, called on one plug-in instance.
public class PluginRulesTests
{
    static object Plugin(string dll, out Type type)
    {
        type = Assembly.LoadFrom(Path.Combine(Plugins.BuildDir, dll)).GetType("WebSearchTools.SearchProc");
        Plugins.ResetInstanceCounters();
        return Activator.CreateInstance(type);
    }

    static object Call(object target, Type type, string method, params object[] args)
    {
        return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
    }

    [Fact]
    public void RakutenPageFlagsBecomeTheSharedFlags()
    {
        Type type;
        object rakuten = Plugin("WebSearchRakuten.dll", out type);
        var info = new CSearchPageInfo();
        info.ParamSet("LR_E", "22");
        info.ParamSet("LR_K", "1");
        info.ParamSet("LR_SUB", "4");
        Assert.Equal(true, Call(rakuten, type, "GetGParams", info));
        Assert.Equal("1", info.ParamGet("G_STATUS"));
        Assert.Equal("1", info.ParamGet("G_FLG_NEW"));
        Assert.Equal("2", info.ParamGet("G_ABATCH"));
    }

    [Fact]
    public void AFetchThatEndsAfterAStopDoesNotFeedTheNextSearch()
    {
        Type type;
        var history = (CSearchBase)Plugin("WebSearchBiddersAuctionHistory.dll", out type);
        var dvd = Plugins.Conditions("DVD", 0);
        Assert.Equal(CSearchBase.PROC_STATUS.PROC_OPEN, history.ProcSlice(dvd));
        Assert.Equal(CSearchBase.PROC_STATUS.PROC_WAIT, history.ProcSlice(dvd));
        history.ProcStop();
        Assert.Equal(CSearchBase.PROC_STATUS.PROC_END, history.ProcSlice(dvd));
        System.Threading.Thread.Sleep(1000);

        var usb = Plugins.Conditions("USB", 0);
        while (history.ProcSlice(usb) != CSearchBase.PROC_STATUS.PROC_END)
            System.Threading.Thread.Sleep(10);
        Assert.Equal(2, history.prop_items_count);
        Assert.Contains("USB", history.prop_items[5, 0]);
        Assert.Contains("USB", history.prop_items[5, 1]);
    }

    [Fact]
    public void YahooEndTimesTakeTheNearestYearAndAnUnreadableOneStaysEmpty()
    {
        Type type;
        var yahoo = (CSearchBase)Plugin("WebSearchYahoo.dll", out type);
        DateTime end = DateTime.Now.AddMonths(3);
        var doc = new System.Xml.XmlDocument();
        doc.LoadXml("<AuctionSearchResult totalAuctions=\"2\" totalPage=\"1\"><item><title>a</title><price>100</price><bids>0</bids>"
            + "<endtime>" + end.ToString("M月d日 H時m分") + "</endtime></item><item><title>b</title><price>200</price><bids>0</bids><endtime>未定</endtime></item></AuctionSearchResult>");
        Assert.Equal(true, Call(yahoo, type, "Analyze", doc));
        Assert.Equal(2, yahoo.prop_items_count);
        Assert.Equal(end.ToString("yyyy/MM/dd HH:mm"), yahoo.prop_items[35, 0]);
        Assert.Equal("", yahoo.prop_items[35, 1]);
    }
}
