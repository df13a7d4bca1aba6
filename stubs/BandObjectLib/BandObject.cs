// Stand-in for the browser's band-object library: only the members the toolbar and the browser
// helper object call. SetSite keeps the browser as Explorer and raises ExplorerAttached.
using System;
using System.Drawing;
using System.Windows.Forms;
using SHDocVw;

namespace BandObjectLib
{
    public interface IObjectWithSite
    {
        void SetSite(object site);
        void GetSite(ref Guid guid, out object ppvSite);
    }

    [Flags]
    public enum BandObjectStyle
    {
        Horizontal = 2,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BandObjectAttribute : Attribute
    {
        public BandObjectAttribute(string name, BandObjectStyle style)
        {
            Name = name;
            Style = style;
        }

        public string Name { get; }
        public BandObjectStyle Style { get; }
        public string HelpText { get; set; }
    }

    public class BandObject : UserControl, IObjectWithSite
    {
        public WebBrowserClass Explorer;
        public string Title { get; set; }
        public Size MinSize { get; set; }
        public event EventHandler ExplorerAttached;

        public virtual void SetSite(object site)
        {
            if (site == null)
                return;
            Explorer = (WebBrowserClass)site;
            ExplorerAttached?.Invoke(this, EventArgs.Empty);
        }

        public virtual void GetSite(ref Guid guid, out object ppvSite)
        {
            ppvSite = Explorer;
        }
    }
}
