/// <summary>
/// Builds host-and-port strings from resource-held format strings; each method passes the port into
/// the format and then appends it once more.
/// </summary>
internal sealed class PortFormatter
{
	public static string[] StringTable =
		{
			ResourceStrings.GetString(1375645010),
			ResourceStrings.GetString(1375644993)
		};

	public static string FormatHostPort(int port)
	{
		return string.Format(ResourceStrings.GetString(1375645054), ResourceStrings.GetString(1375645024), port) + port;
	}

	public static string FormatAlternatePort(int port)
	{
		return string.Format(ResourceStrings.GetString(1375644944), ResourceStrings.GetString(1375645024), port) + port;
	}
}
