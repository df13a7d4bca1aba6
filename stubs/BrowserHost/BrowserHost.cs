// Stand-in for the browser's part, for a machine without Internet Explorer: a window with the
// stand-in browser (stubs/SHDocVw). At start it sites the browser helper object (BHO) as the
// browser does; when the band is shown (ShowBrowserBar with the toolbar's CLSID) it creates the
// Toolbar, sites it and shows it, and hides it when asked. It navigates to each URL given on the
// command line, and quits the browser when the window closes. The title shows the browser's
// current URL and status text.
// Usage: mono BrowserHost.exe [URL...]
using System;
using System.Drawing;
using System.Windows.Forms;
using AuctionFinderBar;
using SHDocVw;

public class HostBrowser : WebBrowserClass
{
    private readonly HostWindow mWindow;

    public HostBrowser(HostWindow window)
    {
        mWindow = window;
    }

    public override void ShowBrowserBar(ref object pvaClsid, ref object pvarShow, ref object pvarSize)
    {
        if (new Guid((string)pvaClsid) == typeof(Toolbar).GUID)
            mWindow.ShowBand((bool)pvarShow);
    }
}

public class HostWindow : Form
{
    private readonly HostBrowser mBrowser;
    private Toolbar mBand;

    public HostWindow(string[] urls)
    {
        Size = new Size(1040, 420);
        mBrowser = new HostBrowser(this);
        mBrowser.NavigateComplete += delegate { ShowTitle(); };
        mBrowser.StatusTextChange += delegate { ShowTitle(); };
        ShowTitle();
        new BHO().SetSite(mBrowser);
        Shown += delegate
        {
            object empty = null;
            foreach (string url in urls)
                mBrowser.Navigate(url, ref empty, ref empty, ref empty, ref empty);
        };
        FormClosing += delegate { mBrowser.Quit(); };
    }

    public void ShowBand(bool show)
    {
        if (show && mBand == null)
        {
            mBand = new Toolbar();
            mBand.Dock = DockStyle.Top;
            Controls.Add(mBand);
            mBand.SetSite(mBrowser);
        }
        if (mBand != null)
            mBand.Visible = show;
    }

    private void ShowTitle()
    {
        Text = "BrowserHost - " + mBrowser.LocationURL + " - " + mBrowser.StatusText;
    }

    [STAThread]
    static void Main(string[] args)
    {
        Application.Run(new HostWindow(args));
    }
}
