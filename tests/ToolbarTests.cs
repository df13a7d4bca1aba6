using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AuctionFinderBar;
using SHDocVw;
using Xunit;

public class ToolbarTests
{
    internal static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    [Fact]
    public void SitedToolbarShowsOneTabPerPluginAfterAllMalls()
    {
        Plugins.ResetInstanceCounters();
        var toolbar = new Toolbar();
        toolbar.SetSite(new WebBrowserClass());

        var tabs = Field<TabControl>(toolbar, "tabControlItems");
        var names = tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();
        Assert.Equal(new[] { "すべて", "ヤフオク", "楽天オークション", "ビッダーズ", "モバオク", "ヤフオク落札相場", "楽天落札相場", "ビッダーズ落札相場" }.OrderBy(n => n), names.OrderBy(n => n));
        Assert.Equal("すべて", names[0]);
        Assert.All(tabs.TabPages.Cast<TabPage>(), p => Assert.IsType<ListViewEx>(p.Controls[0]));
        Assert.Equal(8, Field<ImageList>(toolbar, "imageListMall").Images.Count);
    }
}
