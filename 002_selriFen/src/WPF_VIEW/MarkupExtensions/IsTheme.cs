/*
 * Gives XAML a true or false for whether the current theme is among the listed names.
 */
using System;
using System.Windows.Markup;
using WpfThemes;
using selriFen.Infrastructure;
using System.Windows.Controls;
using System.Windows;

namespace selriFen.WPF_VIEW.MarkupExtensions
{
  class IsTheme : MarkupExtension
  {
    private string _names;

    public string Names
    {
      get { return _names; }
      set { _names = value; }
    }

    public IsTheme(string names)
    { 
      _names = names;
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      // The names are split on '|' and compared exactly with the resolved theme's Name, so "A|B"
      // gives true for a theme named B and false for one named b.
      var themes = Names.Split('|');

      foreach (var theme in themes)
      {
        if (ViewContainer.Resolve<ITheme>().Name == theme)
        {
          return true;
        }
      }
      return false;
    }
  }
}
