using System;
using System.Linq;
using System.Windows.Forms;
using AuctionFinderBar;
using Microsoft.Win32;
using Xunit;

public class ToolbarTests
{
    static TabControl Tabs(Toolbar bar)
    {
        return Host.Field<TabControl>(bar, "tabControlItems");
    }

    static DataGridView Grid(TabPage page)
    {
        return Host.Field<DataGridView>(page.Controls[0], "sfDataGridView");
    }

    static int Live(string word)
    {
        return new[] { "yahoo", "rakuten", "bidders", "mbok" }.Sum(m => Plugins.Items(m, word).Count);
    }

    [Fact]
    public void TheHostShowsTheBandWithOneTabPerPluginAfterAllMalls()
    {
        using (var host = new Host(Host.Startup))
        {
            Toolbar bar = host.Bar;
            Assert.True(bar.Visible);
            Assert.Same(host.Browser, bar.Explorer);
            var pages = Tabs(bar).TabPages.Cast<TabPage>().ToArray();
            Assert.Equal("すべて", pages[0].Text);
            Assert.Equal(new[] { "ヤフオク", "楽天オークション", "ビッダーズ", "モバオク", "ヤフオク落札相場", "楽天落札相場", "ビッダーズ落札相場" }.OrderBy(n => n),
                pages.Skip(1).Select(p => p.Text).OrderBy(n => n));
            Assert.Equal(pages.Length, bar.imageListMall.Images.Count);
            Assert.All(pages.Where(p => p.Text.EndsWith("落札相場")), p => Assert.Equal("落札価格", Grid(p).Columns["sfColPrice"].HeaderText));
        }
    }

    [Fact]
    public void KeywordSearchFillsEveryTabTheLabelTheHistoryAndTheLog()
    {
        using (var host = new Host(Host.Startup))
        {
            int mark = VendorLog.Mark();
            host.Bar.Search(" DVD ");
            int n = Live("DVD");
            var pages = Tabs(host.Bar).TabPages.Cast<TabPage>().ToArray();
            Assert.Equal(string.Format("すべて ({0}/{0})", n), pages[0].Text);
            Assert.Equal(n, Grid(pages[0]).Rows.Count);
            TabPage yahoo = pages.Single(p => p.Text.StartsWith("ヤフオク ("));
            Assert.Equal(string.Format("ヤフオク ({0}/{0})", Plugins.Items("yahoo", "DVD").Count), yahoo.Text);
            Assert.Equal(string.Format("検索結果: {0} / {0} 件", n), Host.Field<ToolStripLabel>(host.Bar, "LabelResult").Text);
            Assert.Equal("DVD", host.Bar.GetSearchKeyword());
            Assert.Contains("keyword=DVD&genre=ジャンルを選択", VendorLog.Since(mark, "keyword"));
        }
    }

    [Fact]
    public void ABlankKeywordDoesNothing()
    {
        using (var host = new Host(Host.Startup))
        {
            host.Bar.Search("   ");
            Assert.Equal(0, host.Bar.dataSetItems.Tables[0].Rows.Count);
            Assert.Equal("すべて", Tabs(host.Bar).TabPages[0].Text);
        }
    }

    [Fact]
    public void TheSearchButtonStopsARunningSearch()
    {
        using (var host = new Host(Host.Startup))
        {
            var button = Host.Field<ToolStripButton>(host.Bar, "ButtonSearch");
            string label = null;
            host.Bar.dataSetItems.Tables[0].RowChanged += delegate
            {
                if (label == null)
                {
                    label = button.Text;
                    button.PerformClick();
                }
            };
            host.Bar.Search("中古");
            Assert.Equal(" 中 断 ", label);
            Assert.Equal(" 検 索 ", button.Text);
            Assert.InRange(host.Bar.dataSetItems.Tables[0].Rows.Count, 1, 50);
        }
    }

    [Fact]
    public void SearchMoreLoadsTheNextPageOfEachMall()
    {
        using (var host = new Host(Host.Startup))
        {
            host.Bar.Search("中古");
            var more = Host.Field<ToolStripButton>(host.Bar, "ButtonSearchMore");
            Assert.True(more.Enabled);
            Assert.Equal(200, host.Bar.dataSetItems.Tables[0].Select("MallID < 100").Length);
            more.PerformClick();
            Assert.Equal(Live("中古"), host.Bar.dataSetItems.Tables[0].Select("MallID < 100").Length);
            Assert.Contains(Tabs(host.Bar).TabPages.Cast<TabPage>(), p => p.Text == "モバオク (52/52)");
        }
    }

    [Fact]
    public void TheHistoryButtonsRunEarlierSearchesAgain()
    {
        using (var host = new Host(Host.Startup))
        {
            host.Bar.Search("DVD");
            host.Bar.Search("USB");
            var box = Host.Field<ToolStripTextBox>(host.Bar, "textSearchbox");
            host.Bar.ButtonPrev.PerformClick();
            Assert.Equal("DVD", box.Text);
            Assert.Equal(Live("DVD"), host.Bar.dataSetItems.Tables[0].Select("MallID < 100").Length);
            Assert.False(host.Bar.ButtonPrev.Enabled);
            host.Bar.ButtonNext.PerformClick();
            Assert.Equal("USB", box.Text);
            Assert.Equal(Live("USB"), host.Bar.dataSetItems.Tables[0].Select("MallID < 100").Length);
        }
    }

    [Fact]
    public void TheViewButtonsSwitchTheListsBetweenCatalogAndList()
    {
        using (var host = new Host(Host.Startup))
        {
            var list = Host.Field<ListView>(Tabs(host.Bar).TabPages[0].Controls[0], "sfListView");
            Host.Field<ToolStripButton>(host.Bar, "ButtonList").PerformClick();
            Assert.False(list.Visible);
            Host.Field<ToolStripButton>(host.Bar, "ButtonCatalog").PerformClick();
            Assert.True(list.Visible);
        }
    }

    [Fact]
    public void TheAutoSearchOptionIsKeptInTheRegistryAndLogged()
    {
        using (var host = new Host(Host.Startup))
        {
            var option = Host.Field<ToolStripMenuItem>(host.Bar, "BtnOptionAutoSearch");
            option.Checked = true;
            int mark = VendorLog.Mark();
            option.Checked = false;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\IXTAVO,Inc.\AuctionFinderPlugin\"))
                Assert.Equal(0, key.GetValue("AutoSearchFlag"));
            Assert.Contains("name=AutoSearchFlag&value=0", VendorLog.Since(mark, "option"));
            option.Checked = true;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\IXTAVO,Inc.\AuctionFinderPlugin\"))
                Assert.Equal(1, key.GetValue("AutoSearchFlag"));
        }
    }

    [Fact]
    public void ARankingItemFillsTheBoxAndTheLastOpensItsSite()
    {
        using (var host = new Host(Host.Startup))
        {
            // Searched more often than any other test searches a keyword, so it ranks first.
            for (int i = 0; i < 5; i++)
            {
                int sent = VendorLog.Mark();
                host.Bar.Search("カメラ");
                Assert.NotNull(VendorLog.Since(sent, "keyword"));
            }
            host.Bar.comboBox.SelectedIndex = 5;
            Host.Field<ToolStripDropDownButton>(host.Bar, "toolStripDownButton").ShowDropDown();
            var item = Host.Field<ToolStripMenuItem>(host.Bar, "toolStripMenuItem1");
            Assert.Equal("1.カメラ", item.Text);
            int mark = VendorLog.Mark();
            item.PerformClick();
            Assert.Equal("カメラ", Host.Field<ToolStripTextBox>(host.Bar, "textSearchbox").Text);
            Assert.Equal(0, host.Bar.comboBox.SelectedIndex);
            Assert.Contains("rank=1&word=1.カメラ", VendorLog.Since(mark, "ranking"));
            // With the API unreachable the entries stay as they were.
            System.Net.IWebProxy proxy = System.Net.WebRequest.DefaultWebProxy;
            System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:9");
            try
            {
                Host.Field<ToolStripDropDownButton>(host.Bar, "toolStripDownButton").ShowDropDown();
                Assert.Equal("1.カメラ", item.Text);
            }
            finally
            {
                System.Net.WebRequest.DefaultWebProxy = proxy;
            }
            Host.Field<ToolStripMenuItem>(host.Bar, "toolStripMenuItem6").PerformClick();
            Assert.Equal("http://aucfan.com/", host.Browser.LocationURL);
        }
    }

    [Fact]
    public void TheIconButtonOpensTheVendorSite()
    {
        using (var host = new Host(Host.Startup))
        {
            Host.Field<ToolStripButton>(host.Bar, "toolStripBtnNavigate").PerformClick();
            Assert.Equal("http://www.toolbar-vendor.example/", host.Browser.LocationURL);
        }
    }

    [Fact]
    public void DoubleClickingAnItemOpensItsPageAndLogsTheProduct()
    {
        using (var host = new Host(Host.Startup))
        {
            host.Bar.Search("LP");
            DataGridView grid = Grid(Tabs(host.Bar).TabPages[0]);
            var row = (System.Data.DataRowView)grid.Rows[0].DataBoundItem;
            row.Row["BidDate"] = DBNull.Value;
            int mark = VendorLog.Mark();
            var click = new DataGridViewCellMouseEventArgs(grid.Columns["sfColProductName"].Index, 0, 5, 5, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
            typeof(ListViewEx).GetMethod("sfDataGridView_CellMouseDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Tabs(host.Bar).TabPages[0].Controls[0], new object[] { grid, click });
            Assert.Equal(row["AffiliateUrl"], host.Browser.LocationURL);
            Assert.Contains("productName=" + row["ProductName"], VendorLog.Since(mark, "product"));
            Assert.Equal(Live("LP"), host.Bar.dataSetItems.Tables[0].Select("MallID < 100").Length);
        }
    }

    [Fact]
    public void NoResultsShowTheMessagePanelWhichSearchesAgain()
    {
        using (var host = new Host(Host.Startup))
        {
            host.Bar.Search("存在しない商品");
            var panel = Host.Field<SFMessagePanel>(host.Bar, "mMessagePanel");
            Assert.True(panel.Visible);
            var box = Host.Field<TextBox>(panel, "textSearchbox");
            Assert.Equal("存在しない商品", box.Text);
            Assert.StartsWith("条件に一致する商品は見つかりませんでした", Host.Field<Label>(panel, "label1").Text);
            box.Text = "DVD";
            Host.Field<Button>(panel, "ButtonSearch").PerformClick();
            Assert.False(panel.Visible);
            Assert.Equal(Live("DVD"), host.Bar.dataSetItems.Tables[0].Select("MallID < 100").Length);
        }
    }

    [Fact]
    public void TheFirstDownloadHidesTheBarAndQuittingClearsTheResults()
    {
        using (var host = new Host("http://www.example.com/"))
        {
            Assert.False(host.Bar.Visible);
        }
        using (var host = new Host(Host.Startup))
        {
            Assert.True(host.Bar.Visible);
            host.Bar.Search("DVD");
            host.Browser.Quit();
            Assert.Equal(0, host.Bar.dataSetItems.Tables[0].Rows.Count);
        }
    }

    [Fact]
    public void TheOptionCallsFillTheBoxTheJanCodeAndTheStatus()
    {
        using (var host = new Host(Host.Startup))
        {
            host.Bar.SetSearchKeyword(" camera ");
            host.Bar.AppendSearchKeyword(" lens ");
            Assert.Equal("camera lens", Host.Field<ToolStripTextBox>(host.Bar, "textSearchbox").Text);
            host.Bar.SetJancode("4901234567894");
            Assert.Equal("4901234567894", host.Bar.GetSearchKeyword());
            host.Bar.StatusMessage("ready");
            Assert.Equal("ready", host.Browser.StatusText);
            host.Bar.SearchPinpoint("4901234567894");
            Assert.Equal(0, host.Bar.dataSetItems.Tables[0].Rows.Count);
        }
    }

    [Fact]
    public void AMallPageShowsItsTabAndIsLoggedUnlessTheToolbarOpenedIt()
    {
        int mark = VendorLog.Mark();
        using (var host = new Host(Host.Startup, "http://www.mbok.jp/_l?k=abc"))
        {
            TabControl tabs = Tabs(host.Bar);
            Assert.Equal("モバオク", tabs.SelectedTab.Text);
            Assert.Contains("url=http://www.mbok.jp/_l?k=abc", VendorLog.Since(mark, "url"));
            tabs.SelectedIndex = 0;
            host.Bar.NavigateUrl("http://www.mbok.jp/category/categ_1.html");
            Assert.Equal(0, tabs.SelectedIndex);
        }
    }
}
