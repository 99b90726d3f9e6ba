/*
 * Keeps the embedded browser on its own URL and hands every other link to the system. Navigation
 * to browser.URL, or to anything while URL is null, proceeds and attaches a one-shot LoadCompleted
 * handler that sets RecommendVM.IsWebLoaded. Other navigations are cancelled, and absolute http or
 * https targets are launched with Process.Start.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using Utils;

namespace selriFen.WPF_View.Views.Workspace
{
    public partial class RecommendTab : UserControl
    {
        public RecommendTab()
        {
            InitializeComponent();
            browser.BrowserControl.Navigating += browser_Navigating;
        }

        private void browser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // The comparison uses exact strings, so a target differing only by a trailing slash is
            // cancelled.
            if (browser.URL == null || browser.URL == e.Uri.ToString())
            {
                browser.BrowserControl.LoadCompleted += browser_LoadCompleted;
            }
            else
            {
                // Cancelling before the scheme check means mailto or file links are blocked but
                // not launched.
                e.Cancel = true;
                if (!IsWebLink(e.Uri))
                {
                    return;
                }
                try
                {
                    Process.Start(e.Uri.AbsoluteUri);
                }
                catch (Exception)
                {
                }

            }
        }

        private static bool IsWebLink(Uri uri)
        {
            return uri != null && uri.IsAbsoluteUri
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        private void browser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            // Removing the handler lets each allowed navigation set the flag once, without
            // handlers piling up.
            browser.BrowserControl.LoadCompleted -= browser_LoadCompleted;
            (this.DataContext as RecommendVM).IsWebLoaded = true;
        }
    }
}
