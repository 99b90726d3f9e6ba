/*
 * Serializes a transfer-started event as a single transferGroup element holding the group Guid in
 * its default hyphenated string form.
 */
using System;
using Utils;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using LorvaRex.TransferTasksManagement.TransferGrouping;

namespace LorvaRex.TransferTasksManagement {
    internal class TransferStartedDetail : ITransferEventDetails {
        private Guid _transferGroup;
        public TransferStartedDetail(Guid transferGroup) {
            _transferGroup = transferGroup;
        }

        public void Serialize(System.Xml.XmlTextWriter writer) {
            writer.WriteStartElement("transferGroup");
            writer.WriteValue(_transferGroup.ToString());
            writer.WriteEndElement();
        }
    }
}
