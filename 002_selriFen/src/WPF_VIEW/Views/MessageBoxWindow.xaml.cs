/*
 * Code-behind for the message box window, which supplies an icon resource key for each message
 * type and opens links from the message outside the application.
 */
using System;
using System.Windows;
using selriFen.WPF_VIEW.Helpers;
using selriFen.WPF_ViewModels.ViewModels;
using Utils;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Documents;
using WpfUtil.Collections;

namespace selriFen.WPF_View.Views {
	public partial class MessageBoxWindow:Window {
		public MessageBoxWindow() {
			InitializeComponent();

			MessageTypeImageMappings mappings = new MessageTypeImageMappings {
				new MessageTypeImageMapping(MessageType.Information, "InformationMbIco"),
				new MessageTypeImageMapping(MessageType.Error, "ErrorMbIco"),
				new MessageTypeImageMapping(MessageType.Warning, "WarningMbIco")
			};

			// Stored in the panel's resources so bindings inside it can look the mapping up by
			// key.
			MainPanel.Resources.Add("MessageTypeImageMappings", mappings);
		}

		void MessageHtmlTextBlock_Loaded(object sender, RoutedEventArgs e) {
			this.AddHandler(Hyperlink.ClickEvent, new RoutedEventHandler(Hyperlink_Click));
		}

		void Hyperlink_Click(object sender, RoutedEventArgs e) {
			if(e.OriginalSource is Hyperlink) {
				Uri uri = (e.OriginalSource as Hyperlink).NavigateUri;
				// Only absolute http, https and mailto links are started through the shell, but
				// every hyperlink click is marked handled.
				if(uri != null && uri.IsAbsoluteUri
					&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto)) {
					Process.Start(uri.AbsoluteUri);
				}
				e.Handled = true;
			}
		}

		void DebugButton_Click(object sender, RoutedEventArgs e) {
			MessageBoxVM vm = (MessageBoxVM)DataContext;
			// Copied into a local so it can be inspected when the debugger stops.
			Exception ex = vm.Exception;
			System.Diagnostics.Debugger.Break();
		}
	}
}
