/*
 * Exception for an invalid value received over RSync, derived from RSyncException. Its helper
 * builds a message from a field name, the value, the required type and a resource string.
 */
using System;
using RalvoRix;
using Language;

namespace JalraNia.RemoteCommunication.Exceptions.RSyncExceptions
{
	[Serializable]
	public class RSyncInvalidValueReceivedException : RSyncException
	{
		private static string getMessageFromNameAndValue(string name, object value, string type)
		{
			// Example: a name of "size", a value of 5 and a type of "long" give "Name: size,
			// Value: 5, Required type: long, Exception: " followed by the resource text.
			return
				string.Format(
					"Name: {0}, Value: {1}, Required type: {2}, Exception: {3}",
					name, Extensions.ToStringSafe(value), type, Resource.RSPIVRE_RSyncProtocolInvalidValueReceived);
		}
	}
}
