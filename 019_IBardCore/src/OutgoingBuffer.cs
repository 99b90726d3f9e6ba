/*
 * Queues outgoing pipe messages and keeps the head message copied into one unmanaged buffer, laid
 * out as a four-byte length followed by the message bytes. Enqueue writes the buffer only when the
 * queue grows from empty to one message, and Dequeue rewrites it with the next message, so the
 * buffer holds the current head whenever the queue is not empty. One lock guards the queue, and
 * Dispose frees the buffer and closes the signal event.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using IBardCore.Communication.Pipes;


sealed class OutgoingBuffer : IDisposable {
    Queue<PipeMessage> messages;
    public IntPtr bufferPointer;
    object syncRoot = new object();
    AutoResetEvent signal;
    
    public OutgoingBuffer(uint bufferSize) {
        // The size is fixed here, so each message must fit in bufferSize minus the four-byte
        // length prefix.
        bufferPointer = Marshal.AllocHGlobal((int)bufferSize);
        signal = new AutoResetEvent(false);
        messages = new Queue<PipeMessage>();
    }
    
    public bool IsEmpty() {
        lock (syncRoot) return messages.Count == 0;
    }
    
    /// <summary>
    /// Like Queue.Peek, this throws InvalidOperationException when the queue is empty.
    /// </summary>
    public PipeMessage Peek() {
        lock (syncRoot) return messages.Peek();
    }
    
    public uint GetMessageSize() {
        // For example, a 100-byte message gives 104, counting the length prefix.
        return (uint)(Peek().MessageBuffer.Length + 4);
    }
    
    public AutoResetEvent GetSignal() {
        return signal;
    }
    
    public void Dequeue() {
        lock (syncRoot) {
            messages.Dequeue();
            if (!IsEmpty()) {
                WriteHeadToBuffer();
            }
        }
    }
    
    public void Enqueue(PipeMessage message) {
        lock (syncRoot) {
            messages.Enqueue(message);
            if (messages.Count == 1) {
                WriteHeadToBuffer();
            }
        }
    }
    
    unsafe void WriteHeadToBuffer() {
        // The lock is re-entrant, so taking it again from Enqueue or Dequeue, which already hold
        // it, does not block.
        lock (syncRoot) {
            int[] length = new int[1];
            length[0] = Peek().MessageBuffer.Length;
            Marshal.Copy(length, 0, bufferPointer, 1);
            var target = bufferPointer + sizeof(int);
            Marshal.Copy(Peek().MessageBuffer, 0,
                target, Peek().MessageBuffer.Length);
        }
    }
    
    public void Dispose() {
        Marshal.FreeHGlobal(bufferPointer);
        if (signal != null) {
            signal.Close();
        }
    }
}
