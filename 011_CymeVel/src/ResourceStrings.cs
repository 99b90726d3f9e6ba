using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
sealed class ResourceStrings
{
	static ResourceManager resourceManager;
	static CultureInfo culture;

	internal static ResourceManager GetResourceManager()
	{
		if (ReferenceEquals(resourceManager, null))
		{
			ResourceManager manager = new ResourceManager(ColumnNameLookup.ji(-1949506444), typeof(ResourceStrings).Assembly);
			resourceManager = manager;
		}
		return resourceManager;
	}

	internal static CultureInfo GetCulture()
	{
		return culture;
	}

	internal static void SetCulture(CultureInfo value)
	{
		culture = value;
	}

	internal static string GetLocalizedMessage1()
	{
		return GetResourceManager().GetString(ColumnNameLookup.ji(-1949506499), culture);
	}

	internal static string GetLocalizedMessage2()
	{
		return GetResourceManager().GetString(ColumnNameLookup.ji(-1949505588), culture);
	}

	internal static string GetLocalizedMessage3()
	{
		return GetResourceManager().GetString(ColumnNameLookup.ji(-1949505571), culture);
	}
}
