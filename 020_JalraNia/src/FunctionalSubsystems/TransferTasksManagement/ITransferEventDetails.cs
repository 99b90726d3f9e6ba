/*
 * Extra data for a log event that writes itself into an XML text writer.
 */
using System.Xml;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
    public interface ITransferEventDetails
    {
        void Serialize(XmlTextWriter writer);
    }
}
