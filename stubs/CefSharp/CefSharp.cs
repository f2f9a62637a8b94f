/*
 * Stand-in for CefSharp (the Chromium browser control), which can't run here: a Windows-only native
 * browser is not rebuilt. It holds only the members PritaVel calls. ChromiumWebBrowser is a plain
 * control that loads the file it is given, shows its text unrendered, hands that text back as the
 * page source and raises the loading-state event around each load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CefSharp
{
    public class CefSettings
    {
        public List<string> CefCommandLineArgs = new List<string>();
        public string LocalesDirPath;
    }

    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        public static void Initialize(CefSettings settings)
        {
            IsInitialized = true;
        }
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public bool IsLoading { get; }

        public LoadingStateChangedEventArgs(bool isLoading)
        {
            IsLoading = isLoading;
        }
    }

    public class Frame
    {
        internal string Source = "";

        public Task<string> GetSourceAsync()
        {
            return Task.FromResult(Source);
        }
    }

    public class Browser
    {
        public Frame MainFrame { get; } = new Frame();
    }
}

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control
    {
        private readonly Browser browser = new Browser();
        private readonly TextBox view = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public ChromiumWebBrowser()
        {
            Controls.Add(view);
        }

        public Browser GetBrowser()
        {
            return browser;
        }

        /// <summary>
        /// Reads the file named by a path or a file:// address; the text becomes the page source.
        /// </summary>
        public Task LoadUrlAsync(string url)
        {
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(true));
            string path = url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
            browser.MainFrame.Source = File.ReadAllText(path);
            view.Text = browser.MainFrame.Source;
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(false));
            return Task.CompletedTask;
        }

        public void SetZoomLevel(double level)
        {
            // The view takes the control's font; under Mono a font set on the view itself shrinks it to one line.
            Font = new System.Drawing.Font(Font.FontFamily, (float)(8.25 * Math.Pow(1.2, level)));
        }

        public void Delete()
        {
            Dispose();
        }
    }
}
