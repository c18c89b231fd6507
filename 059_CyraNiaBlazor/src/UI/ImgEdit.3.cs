/*
 * Handles moving the image component and switching to edit polling, using calls into the
 * JavaScript module keyed by the component's ID. In edit mode, a move copies the current selection
 * rectangle onto the base image data and then clears it on the page. Outside edit mode, the move
 * is left to the JavaScript side. When the page reports state 2, the check timer is replaced by an
 * edit timer with the same interval.
 */
using CyraNia.Blazor.Base;
using CyraNia.Blazor.Models;
using CyraNia.Blazor.Modes;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Timers;

namespace CyraNia.Blazor.UI
{
    /// <summary>
    /// CyraNia Image Edit Component.
    /// </summary>
    public partial class ImgEdit : ComponentBase, IDisposable
    {
        private async Task CmpMove()
        {
            if (_jsModule == null) return;
            if (_editMode)
            {
                // PostAndPrehandle runs only when ReadyToEdit returns true, because &&
                // short-circuits.
                if (await ReadyToEdit(null) && await PostAndPrehandle())
                {
                    dynamic? mnt = null;
                    mnt = await GetBaseImgData(-1);
                    // The selection must be read before ClearSelectionRectangle runs, since
                    // clearing it first would lose it.
                    mnt.SelectionRectangle = await GetSelectionData();
                    await SetBaseImg(mnt, "Edit");
                    await ClearSelectionRectangle();
                }
            }
            else await _jsModule.InvokeVoidAsync(
                    _window.Move,
                    ID);
        }

        private async void CheckEditStatus()
        {
            if (await _jsModule.InvokeAsync<int>(_window.GetState, ID) == 2)
            {
                if (_timer != null)
                {
                    // The handler is detached before disposal so the old timer stops calling
                    // OnCheckTimerElapsed.
                    _timer.Elapsed -= OnCheckTimerElapsed;
                    _timer.Stop();
                    _timer.Dispose();
                }

                _timer = new Timer(_timerInterval);
                _timer.Elapsed += OnEditTimerElapsed;
                _timer.Start();
            }
        }

        private async Task ClearSelectionRectangle()
        {
            await _jsModule.InvokeVoidAsync(
                    _window.ClearSelectionRectangle,
                    ID);
        }
    }
}
