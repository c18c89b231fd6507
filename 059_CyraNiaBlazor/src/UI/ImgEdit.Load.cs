/*
 * Uploads queued image chunks to the OC service one at a time and tracks the connection status
 * along the way. LoadOCChunks sends the head of _chunks with the storage settings from
 * CreditCardConfigure. The reply goes to LoadOCSucceedResult or LoadOCFailedResult, which either
 * move on to the next chunk or resend the same one by calling LoadOCChunks again, so the whole
 * upload is one chain of awaited recursive calls. _retryTime is the shared retry budget, reset to
 * 10 after each accepted chunk. Every status change is raised as an event and also sent to the
 * JavaScript module.
 */
using global::Microsoft.AspNetCore.Components;
using global::Microsoft.AspNetCore.Components.Rendering;
using global::Microsoft.JSInterop;
using global::CyraNia.Blazor.Enums;
using global::CyraNia.Blazor.Models;
using global::CyraNia.Blazor.ImgEdit;
using System.Text.Json;
using System.Text.Json.Nodes;
using global::CyraNia.Blazor.Utilities;
using global::CyraNia.Blazor.Utilities.Services;

#pragma warning disable 1591
namespace CyraNia.Blazor.UI
{
    public partial class ImgEdit
    {
        private async Task LoadOCChunks()
        {
            // A first send moves DISCONNECTED to CONNECTING. A resend after a failure moves
            // CONNECTIONERROR to RECONNECTING, so a transport failure traces as CONNECTING to
            // CONNECTIONERROR to RECONNECTING to CONNECTED.
            if (_connectStatus == ICConnectionStatus.DISCONNECTED)
                _connectStatus = ICConnectionStatus.CONNECTING;

            if (_connectStatus == ICConnectionStatus.CONNECTIONERROR)
                _connectStatus = ICConnectionStatus.RECONNECTING;

            this.ConnectionStatusChanged(_connectStatus);
            await _componentJs.InvokeVoidAsync(constants.icOnConnectionStatusChanged, this.ID, _connectStatus);

            // When only one chunk remains, it gets State 2 and the full base64 length before it is
            // sent.
            if (_chunks.Count == 1)
            {
                _chunk.State = 2;
                _chunk.TotalLength = imageBase64.Length;
            }

            var request = new
            {
                chunk = _chunk,
                configure = new
                {
                    storageway = CreditCardConfigure.StorageWay,
                    backupway = CreditCardConfigure.BackupWay,
                    imagepath = CreditCardConfigure.ImagePath,
                }
            };

            var response = await ServiceClient.RequestService(new ICRequestServiceEventArgs
            {
                MethodName = ServiceMethods.OC,
                Url = Services.OC_Url,
                Message = JsonSerializer.Serialize(request),
            });

            if (response.Status)
                await LoadOCSucceedResult(response);
            else
                await LoadOCFailedResult();
        }

        /// <summary>
        /// LoadOCSucceedResult
        /// </summary>
        private async Task LoadOCSucceedResult(ICResponseStatus response)
        {
            // The reply body must carry a boolean "status" field. The optional "batch" and
            // "message" fields are checked for null before use.
            var messageNode = JsonSerializer.Deserialize<JsonNode>(response.Response);
            if (messageNode["status"].GetValue<bool>())
            {
                // Only the first accepted chunk moves CONNECTING to CONNECTED and reads the batch
                // number. A RECONNECTING status moves to CONNECTED the same way.
                if (_connectStatus == ICConnectionStatus.CONNECTING || _connectStatus == ICConnectionStatus.RECONNECTING)
                {
                    _connectStatus = ICConnectionStatus.CONNECTED;

                    this.ConnectionStatusChanged(_connectStatus);
                    await _componentJs.InvokeVoidAsync(constants.icOnConnectionStatusChanged, this.ID, _connectStatus);

                    // A batch number, when present, is read only on the transition to CONNECTED
                    // and is stored in CreditCardNo.
                    if (messageNode["batch"] != null)
                        CreditCardNo = messageNode["batch"].GetValue<int>();

                    ConnectionEstablished();
                }

                ICProgressArgs? eventArgs = new();
                eventArgs.Value = _chunk.Offset;
                // MaxValue is one less than the chunk total, so 4 chunks give a maximum of 3.
                eventArgs.MaxValue = _totalChunks - 1;
                this.ProgressChanged(eventArgs);

                // Each accepted chunk restores the full retry budget, so failures on one chunk do
                // not use up the retries of the next.
                _retryTime = 10;
                // The head of _chunks is always the chunk in flight, and _chunk mirrors it.
                // Removing the head and re-reading index 0 moves to the next chunk.
                _chunks.RemoveAt(0);
                if (_chunks.Count > 0)
                {
                    _chunk = _chunks[0];

                    await LoadOCChunks();
                }
                else
                {
                    this.RequestFinished();
                    // With no chunks left, the request ends and the result panel is loaded for
                    // this upload's _guid and filename.
                    await LoadResultBodyAsync(PanelTypes.Result, _guid, this.filename);
                }
            }
            else
            {
                // A message that contains the authorization text is not retried. It sets
                // CONNECTIONERROR and reports the error at once.
                if (messageNode["message"] != null && messageNode["message"].GetValue<string>().IndexOf(constants.icAuthorization) > -1)
                {
                    if (_connectStatus == ICConnectionStatus.CONNECTING || _connectStatus == ICConnectionStatus.RECONNECTING)
                        _connectStatus = ICConnectionStatus.CONNECTIONERROR;

                    this.ConnectionStatusChanged(_connectStatus);
                    await _componentJs.InvokeVoidAsync(constants.icOnConnectionStatusChanged, this.ID, _connectStatus);

                    this.RequestFinished();

                    var args = new ICErrorOccurredEventArgs
                    {
                        ControlName = constants.icControlName,
                        MethodName = ServiceMethods.OC,
                        ErrorMessage = constants.icSerializeOCResponseErrorOccurred + messageNode["message"].GetValue<string>(),
                    };
                    this.ErrorOccurred(args);

                }
                else
                {
                    // Any other rejection resends the same chunk while the budget lasts. From a
                    // full budget of 10, that allows up to 10 resends before the error is raised.
                    if (_retryTime > 0)
                    {
                        _retryTime--;
                        await LoadOCChunks();
                    }
                    else
                    {
                        if (_connectStatus == ICConnectionStatus.CONNECTING || _connectStatus == ICConnectionStatus.RECONNECTING)
                            _connectStatus = ICConnectionStatus.CONNECTIONERROR;

                        this.ConnectionStatusChanged(_connectStatus);
                        await _componentJs.InvokeVoidAsync(constants.icOnConnectionStatusChanged, this.ID, _connectStatus);

                        this.RequestFinished();

                        var args = new ICErrorOccurredEventArgs
                        {
                            ControlName = constants.icControlName,
                            MethodName = ServiceMethods.OC,
                            ErrorMessage = constants.icSerializeOCRequestErrorOccurred + messageNode["message"]?.GetValue<string>(),
                        };
                        this.ErrorOccurred(args);
                    }
                }
            }
        }

        /// <summary>
        /// LoadOCFailedResult
        /// </summary>
        private async Task LoadOCFailedResult()
        {
            // Only CONNECTING is moved to CONNECTIONERROR here. A RECONNECTING status stays as it
            // is until the budget runs out.
            if (_connectStatus == ICConnectionStatus.CONNECTING)
                _connectStatus = ICConnectionStatus.CONNECTIONERROR;

            this.ConnectionStatusChanged(_connectStatus);
            await _componentJs.InvokeVoidAsync(constants.icOnConnectionStatusChanged, this.ID, _connectStatus);

            if (_retryTime > 0)
            {
                _retryTime--;
                await LoadOCChunks();
            }
            else
            {
                if (_connectStatus == ICConnectionStatus.CONNECTING || _connectStatus == ICConnectionStatus.RECONNECTING)
                    _connectStatus = ICConnectionStatus.CONNECTIONERROR;

                this.ConnectionStatusChanged(_connectStatus);
                await _componentJs.InvokeVoidAsync(constants.icOnConnectionStatusChanged, this.ID, _connectStatus);

                this.ErrorOccurred(new ICErrorOccurredEventArgs
                {
                    ControlName = constants.icControlName,
                    MethodName = ServiceMethods.OC,
                    ErrorMessage = constants.icOverRetry
                });
            }
            // This runs after both branches, including after a resend's recursive call has
            // returned.
            this.RequestFinished();
        }
    }
}
#pragma warning restore 1591
