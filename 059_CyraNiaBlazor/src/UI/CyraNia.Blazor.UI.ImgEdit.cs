#nullable enable

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Tasks;
using CyraNia.Blazor.ImgAnnotations;
using CyraNia.Blazor.ImgEdit;
using CyraNia.Blazor.Models;
using CyraNia.Blazor.Utilities;
using CyraNia.Blazor.Utilities.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace CyraNia.Blazor.UI;

[Description("CyraNia Image Edit Component.")]
public partial class ImgEdit : ComponentBase, IDisposable
{
    /// <summary>
    /// Sends a command to CyraNia API to Apply Resize.
    /// </summary>
    /// <param name="maintainRatio"> Indicates whether maintain aspect ratio should be checked or not.</param> 
    /// <param name="value">Percentage value.</param>
    /// <param name="width">Width of the resized image.</param>
    /// <param name="height">Height of the resized image.</param>
    /// <param name="method">Name of the calling method.</param>
    public async Task ApplyResizeAsync(bool maintainRatio, float value, int width, int height, [CallerMemberName] string method = "")
    {
        // When IsConnected returns false, nothing is sent and the call completes without reporting
        // anything.
        if(await IsConnected())
        {
            // BuildCommandAsync is passed -1 here, the same value ApplyRotateAsync passes.
            dynamic command = await BuildCommandAsync(-1);
            // The anonymous object's property names become the parameter names the command
            // carries.
            command.Parameters = new{ maintainRatio, value, width, height};
            await ApiGatewayCommand(command, method);
        }
    }

    /// <summary>
    /// Sends a command to CyraNia API to Apply Rotate.
    /// </summary>
    /// <param name="preserveEdges">Indicates whether to preserve edges of the image.</param>
    /// <param name="angle">Angle in percentage.</param>
    /// <param name="method">Name of the calling method.</param>
    public async Task ApplyRotateAsync(bool preserveEdges, float angle, [CallerMemberName] string method = "")
    {
        if(await IsConnected())
        {
            dynamic command = await BuildCommandAsync(-1);
            command.Parameters = new{ preserveEdges, angle};
            await ApiGatewayCommand(command, method);
        }
    }

    internal async Task LoadSelectedImageAsync(string filename, string imageBase64)
    {
        await LoadModuleAsync();
        // The connection status is refreshed from the page's script before chunking, so later
        // sends see the current state.
        _connectStatus = (ICConnectionStatus)await jsObjectReference!.InvokeAsync<int>(nameof(IdCheck), ID);
        // 1048576 characters is 1 MiB per chunk; a 3,000,000-character string gives three chunks.
        var chunkSize = 1048576;
        _chunks = Utilities.Services.ServiceClient.ChunkString(imageBase64, chunkSize);
        _totalChunks = _chunks.Count;
        // An empty image string yields no chunks, so no request is started and nothing is sent.
        if (_chunks is not null && _chunks.Count > 0)
        {
            RequestStarted();
            _chunk = _chunks[0];
            // The first chunk's ID is kept as the shared identifier for the whole upload.
            _guid = _chunks[0].ID;
            _retryTime = 10;
            
            await SendChunked();
        }
    }

    private async Task ApiGatewayRead(ICResponseStatus response)
    {
        // Results are dropped if the script module has not been loaded.
        if (jsObjectReference is null)
        {
            return;
        }

        if (response.Status)
        {
            // Success passes code 0 with a trailing null argument; failure passes code 1 without
            // it.
            await jsObjectReference.InvokeVoidAsync(nameof(ProcessCommand), ID, 0, response, null);
        } else
        {
            await jsObjectReference.InvokeVoidAsync(nameof(ProcessCommand), ID, 1, response);
        }
    }
}
