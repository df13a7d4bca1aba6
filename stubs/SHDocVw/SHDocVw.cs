// Stand-in for the browser's interop library (SHDocVw), which needs Internet Explorer and COM.
// Only the members the toolbar calls, named as in the real interop. A plain browser that holds
// no document: Navigate sets LocationURL and raises the navigation events; Quit raises OnQuit.
using System;

namespace SHDocVw
{
    public delegate void DWebBrowserEvents2_DownloadBeginEventHandler();
    public delegate void DWebBrowserEvents_NavigateCompleteEventHandler(string URL);
    public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object pDisp, ref object URL);
    public delegate void DWebBrowserEvents2_OnQuitEventHandler();
    public delegate void DWebBrowserEvents2_StatusTextChangeEventHandler(string Text);

    public interface InternetExplorer
    {
        void ShowBrowserBar(ref object pvaClsid, ref object pvarShow, ref object pvarSize);
    }

    public class WebBrowserClass : InternetExplorer
    {
        private string mStatusText = "";

        public event DWebBrowserEvents2_DownloadBeginEventHandler DownloadBegin;
        public event DWebBrowserEvents_NavigateCompleteEventHandler NavigateComplete;
        public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
        public event DWebBrowserEvents2_OnQuitEventHandler OnQuit;
        public event DWebBrowserEvents2_StatusTextChangeEventHandler StatusTextChange;

        public string LocationURL { get; private set; } = "";

        public object Document { get { return null; } }

        public string StatusText
        {
            get { return mStatusText; }
            set
            {
                mStatusText = value;
                StatusTextChange?.Invoke(value);
            }
        }

        public virtual void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            DownloadBegin?.Invoke();
            LocationURL = URL;
            NavigateComplete?.Invoke(URL);
            object url = URL;
            DocumentComplete?.Invoke(this, ref url);
        }

        public virtual void ShowBrowserBar(ref object pvaClsid, ref object pvarShow, ref object pvarSize)
        {
        }

        public void Quit()
        {
            OnQuit?.Invoke();
        }
    }
}
