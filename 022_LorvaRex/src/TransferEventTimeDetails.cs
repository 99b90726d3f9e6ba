/*
 * Writes one transfer event's timestamp as a single XML element whose name comes from a string
 * lookup and is encoded into a legal XML name.
 */
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using System;
using System.Globalization;
using System.Xml;

internal sealed class TransferEventTimeDetails : ITransferEventDetails
{
  private DateTime eventTime;

  public TransferEventTimeDetails(DateTime eventTime)
  {
    this.eventTime = eventTime;
  }

  public void Serialize(XmlTextWriter writer)
  {
    writer.WriteStartElement(XmlConvert.EncodeLocalName(StringLookup.GetString(-1084487612)));
    // Invariant culture keeps the text the same whatever the machine's locale.
    writer.WriteValue(this.eventTime.ToString((IFormatProvider)CultureInfo.InvariantCulture));
    writer.WriteEndElement();
  }
}
