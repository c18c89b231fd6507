using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using CyraNia.Imaging.Contracts;

namespace CyraNia.WS.Imaging
{
    /// <summary>
    /// Callback side of the duplex pair. BeginReceive is one-way, so the service never waits for a
    /// client reply.
    /// </summary>
    [ServiceContract]
    public interface IImageManagerClient
    {
        // Methods marked IsOneWay cannot return a value or have out or ref parameters.
        // Use Async pattern to avoid deadlock.
        [OperationContract(IsOneWay = true, AsyncPattern = true)]
        IAsyncResult BeginReceive(Message message, AsyncCallback callback, object state);
        // Note that EndReceive does not return a Message, i.e., no response message
        void EndReceive(IAsyncResult result);
    }
}
