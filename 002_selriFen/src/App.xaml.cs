using System.Windows;
using Unity;

namespace selriFen
{
	///   This file contains code behind for App.xaml (Application file)
	public partial class App : Application
	{
		public App()
		{
			#region Loading predefined animations caches

			// Runs before the merge below, so the dictionary declared in App.xaml is in place when
			// the preloaded controls are added to it.
			InitializeComponent();

			//Invoke all cache-purpose element creations in programmer's thread
			ResourceDictionary temp = ((ResourceDictionary)Application.LoadComponent(new System.Uri("/WPF_VIEW/Assemblers/PreLoad/PreLoadedControls.xaml", System.UriKind.RelativeOrAbsolute)));
			Resources.MergedDictionaries.Add(temp);
			#endregion
		}

	}
}
