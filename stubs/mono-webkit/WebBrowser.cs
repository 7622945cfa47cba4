// Plain stand-in for a browser engine behind Mono's WebBrowser control (loaded when
// MONO_BROWSER_ENGINE=webkit): it renders nothing; Go(url) only reports that url as loaded.
using System;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

#pragma warning disable 0067
namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        public bool Load(IntPtr handle, int width, int height) { return true; }
        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void Render(byte[] data) { }
        public void Render(string html) { }
        public void Render(string html, string uri, string contentType) { }
        public void ExecuteScript(string script) { }
        public bool Initialized { get { return true; } }
        public IWindow Window { get { return null; } }
        /// <summary>
        /// Null here, even after Go, while a real browser engine exposes the loaded page's DOM
        /// document.
        /// </summary>
        public IDocument Document { get { return null; } }
        public bool Offline { get; set; }
        public INavigation Navigation { get { return this; } }

        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick,
            MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;

        public bool Back() { return false; }
        public bool Forward() { return false; }
        public void Home() { }
        public void Reload() { }
        public void Reload(ReloadOption option) { }
        public void Stop() { }
        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public void Go(string url, LoadFlags flags) { }
        public bool CanGoBack { get { return false; } }
        public bool CanGoForward { get { return false; } }
        public int HistoryCount { get { return 0; } }

        public void Go(string url)
        {
            // Raised at once, inside Go, with nothing loaded and no LoadStarted or
            // NavigationRequested first; a real engine loads the page in the background and raises
            // these as loading goes on.
            if (LoadFinished != null) LoadFinished(this, new LoadFinishedEventArgs(url));
        }
    }
}
