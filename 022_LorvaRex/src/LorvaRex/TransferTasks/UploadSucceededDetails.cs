/*
 * Carries the modification time of a successful upload for the transfer log and writes it as one
 * modificationTime XML element.
 */
using System;
using System.Xml;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;

namespace LorvaRex.TransferTasks
{
    /// <summary>
    /// Szczegóły zdarzenia sukces z uploadu
    /// </summary>
    internal class UploadSucceededDetails: ITransferEventDetails
    {
        private DateTime _modificationTime;

        public UploadSucceededDetails(DateTime modificationTime)
        {
            _modificationTime = modificationTime;
        }

        public void Serialize(XmlTextWriter xmlWriter)
        {
            // <modificationTime> czas-modyfikacji-w-formacie-InvariantCulture </modificationTime>
            xmlWriter.WriteStartElement("modificationTime");
            // Invariant culture makes the written text the same on every machine locale.
            xmlWriter.WriteValue(_modificationTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
            xmlWriter.WriteEndElement();
        }
    }
}
