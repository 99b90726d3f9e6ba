/*
 * Writes a handled task's Guid as a single task_id element, so it can serve as transfer event
 * details.
 */
using System;
using System.Xml;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;

internal sealed class TransferIdDetails : ITransferEventDetails  
{
    private Guid _handledTaskId;

    public TransferIdDetails(Guid handledTaskId)
    {
        _handledTaskId = handledTaskId;
    }

    public void Serialize(XmlTextWriter xtw)
    {
        xtw.WriteStartElement("task_id"); // <task_id>
        xtw.WriteValue(_handledTaskId.ToString());
        xtw.WriteEndElement(); // task_id
    }
}
