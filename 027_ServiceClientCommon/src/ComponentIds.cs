/*
 * Holds a fixed set of GUIDs, each parsed once from a resource string when the class is first
 * used, and turns a GUID into eleven separate pieces for a resource-held format. All fields are
 * built by static initializers, so if any resource value does not parse as a GUID, the first
 * access to the class throws TypeInitializationException, and later accesses throw again.
 * FormatGuidHexGroups also takes both of its format strings from ResourceStrings.
 */
using System;

internal sealed class ComponentIds
{
	/// <summary>
	/// Initializers run in declaration order, ComponentId01 first. Each one passes a numeric key to
	/// ResourceStrings.GetString and gives the returned text to the Guid constructor to parse.
	/// </summary>
	public static Guid ComponentId01 = new Guid(ResourceStrings.GetString(1375645074));
	public static Guid ComponentId02 = new Guid(ResourceStrings.GetString(1375645113));
	public static Guid ComponentId03 = new Guid(ResourceStrings.GetString(1375644748));
	public static Guid ComponentId04 = new Guid(ResourceStrings.GetString(1375644691));
	public static Guid ComponentId05 = new Guid(ResourceStrings.GetString(1375644710));
	public static Guid ComponentId06 = new Guid(ResourceStrings.GetString(1375644877));
	public static Guid ComponentId07 = new Guid(ResourceStrings.GetString(1375644816));
	public static Guid ComponentId08 = new Guid(ResourceStrings.GetString(1375644839));
	public static Guid ComponentId09 = new Guid(ResourceStrings.GetString(1375645514));
	public static Guid ComponentId10 = new Guid(ResourceStrings.GetString(1375645457));
	public static Guid ComponentId11 = new Guid(ResourceStrings.GetString(1375645476));
	public static Guid ComponentId12 = new Guid(ResourceStrings.GetString(1375645643));
	public static Guid ComponentId13 = new Guid(ResourceStrings.GetString(1375645598));
	public static Guid ComponentId14 = new Guid(ResourceStrings.GetString(1375645605));
	public static Guid ComponentId15 = new Guid(ResourceStrings.GetString(1375645256));
	public static Guid ComponentId16 = new Guid(ResourceStrings.GetString(1375645215));
	public static Guid ComponentId17 = new Guid(ResourceStrings.GetString(1375645218));
	public static Guid ComponentId18 = new Guid(ResourceStrings.GetString(1375645385));
	public static Guid ComponentId19 = new Guid(ResourceStrings.GetString(1375645340));
	public static Guid ComponentId20 = new Guid(ResourceStrings.GetString(1375645347));
	public static Guid ComponentId21 = new Guid(ResourceStrings.GetString(1375644022));
	public static Guid ComponentId22 = new Guid(ResourceStrings.GetString(1375643933));
	public static Guid ComponentId23 = new Guid(ResourceStrings.GetString(1375643936));
	public static Guid ComponentId24 = new Guid(ResourceStrings.GetString(1375644151));
	public static Guid ComponentId25 = new Guid(ResourceStrings.GetString(1375644058));
	public static Guid ComponentId26 = new Guid(ResourceStrings.GetString(1375644065));
	public static Guid ComponentId27 = new Guid(ResourceStrings.GetString(1375643764));
	public static Guid ComponentId28 = new Guid(ResourceStrings.GetString(1375643675));
	public static Guid ComponentId29 = new Guid(ResourceStrings.GetString(1375643694));
	public static Guid ComponentId30 = new Guid(ResourceStrings.GetString(1375643893));
	public static Guid ComponentId31 = new Guid(ResourceStrings.GetString(1375643800));
	public static Guid ComponentId32 = new Guid(ResourceStrings.GetString(1375643823));
	public static Guid ComponentId33 = new Guid(ResourceStrings.GetString(1375644530));
	public static Guid ComponentId34 = new Guid(ResourceStrings.GetString(1375644441));
	public static Guid ComponentId35 = new Guid(ResourceStrings.GetString(1375644460));
	public static Guid ComponentId36 = new Guid(ResourceStrings.GetString(1375644659));
	public static Guid ComponentId37 = new Guid(ResourceStrings.GetString(1375644550));
	public static Guid ComponentId38 = new Guid(ResourceStrings.GetString(1375644589));
	public static Guid ComponentId39 = new Guid(ResourceStrings.GetString(1375644272));
	public static Guid ComponentId40 = new Guid(ResourceStrings.GetString(1375644167));
	public static Guid ComponentId41 = new Guid(ResourceStrings.GetString(1375644202));
	public static Guid ComponentId42 = new Guid(ResourceStrings.GetString(1375644401));
	public static Guid ComponentId43 = new Guid(ResourceStrings.GetString(1375644292));

	/// <summary>
	/// Cuts the formatted text by position, not by separators, so the format from ResourceStrings
	/// must yield at least 32 characters. A shorter result makes Substring throw
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static string FormatGuidHexGroups(Guid id)
	{
		string hex = id.ToString(ResourceStrings.GetString(1375644939));
		// Eleven slots hold three leading groups of 8, 4 and 4 characters, then eight groups of 2,
		// covering 8+4+4+16 = 32 characters.
		var groups = new object[11];
		groups[0] = hex.Substring(0, 8);
		groups[1] = hex.Substring(8, 4);
		groups[2] = hex.Substring(12, 4);
		for (int i = 3; i < groups.Length; i++)
		{
			// Pair offsets step by two from 16: i = 3 reads characters 16 and 17, i = 4 reads 18
			// and 19, and i = 10 reads 30 and 31, the last pair.
			groups[i] = hex.Substring(16 + (i - 3) * 2, 2);
		}
		// The groups go in as one object array, so the format string refers to them as {0} through
		// {10}. Any placeholder above {10} throws FormatException.
		return string.Format(ResourceStrings.GetString(1375644979), groups);
	}
}
