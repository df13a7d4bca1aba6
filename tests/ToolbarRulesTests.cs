using System;
using System.Reflection;
using System.Windows.Forms;
using AuctionFinderBar;
using Xunit;

public class ToolbarRulesTests
{
    static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
    }

    static WebSearchTools.CSearchPageInfo Entry(string keyword)
    {
        var info = new WebSearchTools.CSearchPageInfo();
        info.ParamSet("G_KEYWORD", keyword);
        return info;
    }

    [Fact]
    public void HistoryKeepsTheLatestFiftyAndWalksBothWays()
    {
        var history = new SFSearchHistory(new Toolbar());
        for (int i = 0; i < 52; i++)
            history.Add(Entry("k" + i));
        Assert.Equal(50, history.Length);
        Assert.Null(history.NextHistory());
        WebSearchTools.CSearchPageInfo oldest = null;
        for (WebSearchTools.CSearchPageInfo e; (e = history.PreviousHistory()) != null; )
            oldest = e;
        Assert.Equal("k2", oldest.ParamGet("G_KEYWORD"));
        Assert.Equal("k3", history.NextHistory().ParamGet("G_KEYWORD"));
    }

    [Fact]
    public void AddingAfterGoingBackDropsTheForwardEntries()
    {
        var history = new SFSearchHistory(new Toolbar());
        for (int i = 0; i < 5; i++)
            history.Add(Entry("k" + i));
        history.PreviousHistory();
        history.PreviousHistory();
        history.PreviousHistory();
        history.Add(Entry("new"));
        Assert.Equal(3, history.Length);
        Assert.Null(history.NextHistory());
        Assert.Equal("k1", history.PreviousHistory().ParamGet("G_KEYWORD"));
    }

    [Fact]
    public void TheComparerOrdersTextAndNumbers()
    {
        var a = new ListViewItem(new[] { "b", "10" });
        var b = new ListViewItem(new[] { "a", "2" });
        Assert.True(new ListViewItemComparer(0, 0, SortOrder.Ascending).Compare(a, b) > 0);
        Assert.True(new ListViewItemComparer(0, 0, SortOrder.Descending).Compare(a, b) < 0);
        Assert.True(new ListViewItemComparer(1, 1, SortOrder.Ascending).Compare(a, b) > 0);
        Assert.True(new ListViewItemComparer(1, 1, SortOrder.Ascending).Compare(new ListViewItem(new[] { "", "1.2" }), new ListViewItem(new[] { "", "1.7" })) < 0);
        Assert.Equal(0, new ListViewItemComparer(1, 0, SortOrder.None).Compare(a, b));
        Assert.Equal(0, new ListViewItemComparer(5, 0, SortOrder.Ascending).Compare(a, b));
    }

    [Fact]
    public void RemainingTimeIsBucketedByMinutesHoursAndDays()
    {
        var list = new ListViewEx(new int[0], new Toolbar());
        Assert.Equal("30 分", Call(list, "GetRemain", TimeSpan.FromMinutes(20)));
        Assert.Equal("15 分", Call(list, "GetRemain", TimeSpan.FromMinutes(12)));
        Assert.Equal("1 分", Call(list, "GetRemain", TimeSpan.FromSeconds(30)));
        Assert.Equal("終了", Call(list, "GetRemain", TimeSpan.Zero));
        Assert.Equal("1 時間", Call(list, "GetRemain", TimeSpan.FromMinutes(40)));
        Assert.Equal("3 時間", Call(list, "GetRemain", new TimeSpan(2, 10, 0)));
        Assert.Equal("1 日", Call(list, "GetRemain", new TimeSpan(1, 5, 0, 0)));
        Assert.Equal(true, Call(list, "IsLessTime", "1 時間"));
        Assert.Equal(false, Call(list, "IsLessTime", "2 時間"));
    }

    [Fact]
    public void OnlyThirteenDigitsWithTheRightCheckDigitAreAJanCode()
    {
        var list = new ListViewEx(new int[0], new Toolbar());
        Assert.Equal("4901234567894", Call(list, "IsJancode", "4901234567894"));
        Assert.Equal("", Call(list, "IsJancode", "4901234567893"));
        Assert.Equal("", Call(list, "IsJancode", "490123456789"));
    }
}
