using System.Linq;
using System.Net;
using AuctionFinderBar;
using Xunit;

public class SearchManagerTests
{
    [Theory]
    [InlineData("yahoo", 1, "ヤフオク", "http://ck.jp.ap.valuecommerce.com/")]
    [InlineData("rakuten", 2, "楽天オークション", "http://item.rakuten.co.jp/")]
    [InlineData("bidders", 3, "ビッダーズ", "http://www.bidders.co.jp/aff/")]
    [InlineData("mbok", 4, "モバオク", "http://www.mbok.jp/item/")]
    [InlineData("yahoo-history", 101, "ヤフオク落札相場", "http://aucfan.com/aucview?uri=")]
    [InlineData("rakuten-history", 102, "楽天落札相場", "http://item.rakuten.co.jp/")]
    [InlineData("bidders-history", 103, "ビッダーズ落札相場", "http://www.bidders.co.jp/pitem/")]
    public void KeywordSearchReturnsTheMallsRowsAndSearchMorePagesToTheTotal(string mall, int mallId, string mallName, string urlStart)
    {
        var expected = Plugins.Items(mall, "中古");
        Assert.True(expected.Count > 50);
        CSearchManager manager = Plugins.Manager();
        var data = new Toolbar().dataSetItems;
        var conditions = Plugins.Conditions("中古", 0);

        manager.Search(conditions, data);
        Assert.Equal(50, Plugins.Rows(data, mallId).Length);
        int instance = Enumerable.Range(0, manager.GetMallCount()).First(i => manager.GetMallID(i) == mallId);
        if (mallId < 100)
            Assert.Equal(expected.Count, manager.GetSearchNumberTotal(instance));

        manager.SearchMore(conditions, data);
        manager.SearchMore(conditions, data);
        var rows = Plugins.Rows(data, mallId);
        Assert.Equal(expected.Count, rows.Length);
        Assert.All(rows, r => Assert.Equal(mallName, r["MallName"]));
        Assert.All(rows, r => Assert.StartsWith(urlStart, (string)r["AffiliateUrl"]));
        Assert.Equal(expected.Select(f => int.Parse(f[3])).OrderBy(p => p), rows.Select(r => (int)r["Price"]).OrderBy(p => p));
    }

    [Fact]
    public void HistoryTotalsArePooledAndLiveTotalsSumToTheAllMallCount()
    {
        CSearchManager manager = Plugins.Manager();
        manager.Search(Plugins.Conditions("カメラ", 0), new Toolbar().dataSetItems);
        string[] live = { "yahoo", "rakuten", "bidders", "mbok" };
        string[] history = { "yahoo-history", "rakuten-history", "bidders-history" };
        Assert.Equal(live.Sum(m => Plugins.Items(m, "カメラ").Count), manager.GetSearchNumberTotal(-1));
        int historyInstance = Enumerable.Range(0, manager.GetMallCount()).First(i => manager.GetMallID(i) >= 100);
        Assert.Equal(history.Sum(m => Plugins.Items(m, "カメラ").Count), manager.GetSearchNumberTotal(historyInstance));
    }

    [Fact]
    public void AGenreWithTwoLocalCodesSearchesBoth()
    {
        CSearchManager manager = Plugins.Manager();
        var data = new Toolbar().dataSetItems;
        manager.Search(Plugins.Conditions("中古", 10), data);

        var bidders = Plugins.Rows(data, 3);
        Assert.Equal(new[] { "3", "4" }, bidders.Select(r => (string)r["CategoryID"]).Distinct().OrderBy(c => c));
        Assert.Equal(Plugins.Items("bidders", "中古").Count(f => f[1] == "3" || f[1] == "4"), bidders.Length);
    }

    [Fact]
    public void GenresWithoutALocalCodeAreNotSearched()
    {
        CSearchManager manager = Plugins.Manager();
        var data = new Toolbar().dataSetItems;
        manager.Search(Plugins.Conditions("中古", 21), data);
        Assert.Empty(Plugins.Rows(data, 3));
        Assert.Empty(Plugins.Rows(data, 2));
    }

    [Fact]
    public void AKeywordWithoutAGenreSearchesEveryMall()
    {
        CSearchManager manager = Plugins.Manager();
        var data = new Toolbar().dataSetItems;
        var conditions = new WebSearchTools.CSearchPageInfo();
        conditions.ParamSet("G_KEYWORD", "LP");
        manager.Search(conditions, data);
        Assert.Equal(10, data.Tables[0].Rows.Count);
    }

    [Fact]
    public void ARowTheTableRefusesEndsOnlyItsOwnMall()
    {
        CSearchManager manager = Plugins.Manager();
        var data = new Toolbar().dataSetItems;
        data.Tables[0].Columns["MallName"].MaxLength = 5;
        manager.Search(Plugins.Conditions("LP", 0), data);
        Assert.Equal(new[] { 1, 1, 3, 4 }, data.Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => (int)r["MallID"]).OrderBy(m => m));
    }

    [Fact]
    public void AKeywordWithNoMatchGivesNoRowsAndNoHits()
    {
        CSearchManager manager = Plugins.Manager();
        var data = new Toolbar().dataSetItems;
        manager.Search(Plugins.Conditions("存在しない商品", 0), data);
        Assert.Equal(0, data.Tables[0].Rows.Count);
        Assert.Equal(0, manager.GetSearchNumberTotal(-1));
    }

    [Fact]
    public void AnUnreachableApiEndsTheSearchWithoutRows()
    {
        IWebProxy proxy = WebRequest.DefaultWebProxy;
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
        try
        {
            CSearchManager manager = Plugins.Manager();
            var data = new Toolbar().dataSetItems;
            manager.Search(Plugins.Conditions("中古", 0), data);
            Assert.Equal(0, data.Tables[0].Rows.Count);
            Assert.Equal(0, manager.GetSearchNumberTotal(-1));
        }
        finally
        {
            WebRequest.DefaultWebProxy = proxy;
        }
    }
}
