/*
 * Opens images and runs menu commands for the ImgEdit component by sending JSON requests to a
 * remote service, while keeping the browser view in step through JS interop. EditImage reads the
 * connection status, image rectangle and zoom from the page and closes the current image. It then
 * sends a single open request and shows the outcome. ExecuteMenu sends the command object built by
 * Exec and can also switch the displayed page. Both methods wrap their service call between
 * RequestStarted and RequestFinished.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using CyraNia.Blazor.Utilities.Services;
using CyraNia.Blazor.Models;
using CyraNia.Blazor.Utilities;
using CyraNia.Blazor.ImgEdit;

namespace CyraNia.Blazor.UI;

public partial class ImgEdit : ComponentBase, IDisposable
{	
	private async Task EditImage(int type, string value, string fileName)
	{
		string methodName = "OpenImage";
		
		var status = (ICConnectionStatus)(await jsRuntime.InvokeAsync<int>("getConnectionStatus", ID));
		var rect = await jsRuntime.InvokeAsync<ICRectangle>("getImageRectangle", ID);
		var imageZoom = await jsRuntime.InvokeAsync<float>("getImageZoom", ID);
		
		// When disconnected, the component is marked as connecting and the service method becomes
		// ConnectAndOpenImage, so one request both connects and opens.
		if (status == ICConnectionStatus.DISCONNECTED)
		{
			ConnectionStatusChanged(ICConnectionStatus.CONNECTING);
			status = ICConnectionStatus.CONNECTING;
			methodName = "ConnectAndOpenImage";
		}
		
		// The current image is closed before the page is told the status, which may have just
		// changed to connecting.
		await CloseImage();
		
		await jsRuntime.InvokeVoidAsync("connectionStatusChanged", ID, status);
		
		RequestStarted();
		
		var viewPage = new
		{
			Request = await GetRequest(),
			Type = type,
			Value = value,
			PDFViewDPISize = new { DPISize = PDFViewDPISize },
			Region = rect,
			ImageZoom = imageZoom,
			SelectedPage = SelectedPage,
			PDFPassword = PDFPassword,
			DBConnectionString = DBConnectionString,
			EnableChangesStorage = EnableChangesStorage,
			MaxChangesStorage = MaxChangesStorage,
			AutoOrientateView = AutoOrientateView,
			Id = 0
		};
		ICResponseStatus result = await ServiceClient.RequestService(new ICRequestServiceEventArgs { MethodName = methodName, Url = requestUrl, Message = JsonSerializer.Serialize(viewPage) });
		if (jsRuntime != null)
		{
			if (result.Status)
			{
				var node = JsonSerializer.Deserialize<JsonNode>(result.Response);
				
				// The service reports success in the "response" field, and countPages is read only
				// on the first open after connecting, when that field is present.
				if (node["response"].GetValue<bool>())
				{
					if (status == ICConnectionStatus.CONNECTING)
					{
						status = ICConnectionStatus.CONNECTED;
						ConnectionStatusChanged(status);
						await jsRuntime.InvokeVoidAsync("connectionStatusChanged", ID, status);
						
						if (node["countPages"] != null)
							countPages = node["countPages"].GetValue<int>();
						
						ICViewerOnload();
					}
					
					// A second argument of 0 displays the image, and 1 passes the failed result to
					// the page.
					await jsRuntime.InvokeVoidAsync("displayImage", ID, 0, result, fileName);
				}
				else
					await jsRuntime.InvokeVoidAsync("displayImage", ID, 1, result);
				
				node = null;
			}
			else
			{
				await jsRuntime.InvokeVoidAsync("displayImage", ID, 1, result);
			}
		}
		
		RequestFinished();
	}
    
    private async Task ExecuteMenu(int value, bool displayPage = false)
    {
        // Exec is awaited before RequestStarted, so its work falls outside the request bracket.
        dynamic result = await Exec(value);
        
        RequestStarted();

        ICResponseStatus status = await ServiceClient.RequestService(new ICRequestServiceEventArgs { MethodName = nameof(ExecuteMenu), Url = requestUrl, Message = JsonSerializer.Serialize(result) });

        if (displayPage)
		{
            // The menu value doubles as the page number when displayPage is set.
            selPage = value;
            await jsRuntime.InvokeVoidAsync("displayPage", ID, value);
        }
		
        await SetStatusAsync(status);
        
        RequestFinished();
    }
    
    private async ValueTask<bool> RemoveFullTempDirectoryInWASM(int? page)
	{
		return await jsRuntime.InvokeAsync<bool>("ICEditCheckAndRemoveFullTempDirectoryInWASM", ID, page);
	}
}
