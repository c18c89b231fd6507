/*
 * Raises the component's public events from internal callbacks. Each method passes its argument to
 * the matching event with the component as sender. Because of the null-conditional invoke, a call
 * with no subscribers does nothing. The two request methods instead cast a RequestStatus value to
 * int and pass it to UpdateRequestStatus.
 */
using global::Microsoft.AspNetCore.Components;
using global::Microsoft.AspNetCore.Components.Rendering;
using global::Microsoft.JSInterop;
using global::CyraNia.Blazor.Models;
using global::CyraNia.Blazor.Enums;
using global::CyraNia.Blazor.ImgEdit;

namespace CyraNia.Blazor.UI
{
    public partial class ImgEdit
    {
        /// <summary>
        /// The loading code calls this pair's Finished method when the last chunk is accepted, on
        /// an authorization rejection, and when retries run out.
        /// </summary>
        protected internal void RequestStarted()
        {
            UpdateRequestStatus((int)RequestStatus.Started);
        }

        protected internal void RequestFinished()
        {
            UpdateRequestStatus((int)RequestStatus.Finished);
        }

        protected internal void ProgressChanged(ICProgressArgs args)
        {
            this.Progress?.Invoke(this, args);
        }

        protected internal void Resetting(EventArgs args)
        {
            this.Reset?.Invoke(this, args);
        }

        protected internal void Opened(EventArgs args)
        {
            this.Open?.Invoke(this, args);
        }

        protected internal void Captured(EventArgs args)
        {
            this.Capture?.Invoke(this, args);
        }

        protected internal void EdgeModified(EventArgs args)
        {
            this.EdgeModify?.Invoke(this, args);
        }

        protected internal void RectRotated(EventArgs args)
        {
            this.RectRotate?.Invoke(this, args);
        }

        protected internal void ConnectionStatusChanged(ICConnectionStatus args)
        {
            this.ConnectionStatusChange?.Invoke(this, args);
        }

        protected internal void ErrorOccurred(ICErrorOccurredEventArgs args)
        {
            this.ErrorHappened?.Invoke(this, args);
        }
    }
}
