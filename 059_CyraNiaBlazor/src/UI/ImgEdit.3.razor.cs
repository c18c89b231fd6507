/*
 * Reads image data from the browser in numbered chunks and joins them into one string, and passes
 * a control value or a page change to the image editor's script object. All three methods act only
 * when jsImgEdit is set. Page changes commit the current page first, then check navigation before
 * and after PageNavigating runs.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

using CyraNia.Blazor.Models;
using CyraNia.Blazor.Utilities;

namespace CyraNia.Blazor.UI
{
    public partial class ImgEdit : ComponentBase, IDisposable
    {
        /// <summary>
        /// Returns an empty string when jsImgEdit is null or chunk 0 comes back null.
        /// </summary>
        private async ValueTask<string> GetImgData(string id)
        {
            var imgData = new StringBuilder();

            if (jsImgEdit != null)
            {
                CyraNia.Blazor.Models.ICChunkItem item = await jsImgEdit.InvokeAsync<CyraNia.Blazor.Models.ICChunkItem>(ImgEdit_GetImageHandleChunk, ID, id, 0);

                if (item == null)
                {
                    return imgData.ToString();
                }  

                imgData.Append(item.Value);

                // Chunk 0 is already appended, so the loop asks for chunks 1 through TotalChunks
                // inclusive; with TotalChunks 2 it requests chunks 0, 1 and 2.
                for (int i = 1; i <= item.TotalChunks; i++)
                {
                    item = await jsImgEdit.InvokeAsync<CyraNia.Blazor.Models.ICChunkItem>(ImgEdit_GetImageHandleChunk, ID, id, i);
                    imgData.Append(item.Value);
                }
            }

            return imgData.ToString();
        }

        private async Task SetControlValue(int value)
        {
            if (jsImgEdit != null)
            {
                // When processOnServer is true, the value goes to SetValueOnServerAsync and no
                // script call is made.
                if (!processOnServer)
                {
                    await Microsoft.JSInterop.JSObjectReferenceExtensions.InvokeVoidAsync(jsImgEdit, k.ll.csm(unchecked(-1908914457 - 1204669458) ^ 1181371639), new object[] { ID, value });
                }
                else
                {
                    await SetValueOnServerAsync(value);
                }
            }
        }

        private async Task SetCurrentPageNumber(int value)
        {
            await EnsureReadyAsync();

            // Only indexes from 0 to pageCount - 1 pass; with pageCount 3 that is 0, 1 or 2.
            if (await CanNavigateAsync(null) && (pageCount > 0) && (value >= 0) && (value < pageCount))
            {
                await CommitPageAsync();

                // A one-page document counts as changed, so its page is still reloaded.
                bool pageChanged = (currentPageIndex != value) || (pageCount == 1);

                PageNavigating(value);

                if (await CanNavigateAsync(value))
                {
                    await Microsoft.JSInterop.JSObjectReferenceExtensions.InvokeVoidAsync(jsImgEdit, k.ll.csm(unchecked(814347033 + -1548520652) ^ -734179229), new object[] { ID, value });
                }
                else
                if (pageChanged)
                {
                    // This reload runs only when the second navigation check fails.
                    await LoadPageAsync(value, true);
                }
            }
        }
    }
}
