using global::Microsoft.AspNetCore.Components;
using global::Microsoft.AspNetCore.Components.Rendering;
using global::Microsoft.JSInterop;
using global::CyraNia.Blazor.Enums;
using global::CyraNia.Blazor.Models;
using System.ComponentModel;
using global::CyraNia.Blazor.Utilities;

namespace CyraNia.Blazor.UI
{
    /// <summary>
    /// Component Image Edit.
    /// </summary>
    [Description("CyraNia Image Edit Component.")]
    public partial class ImgEdit : ComponentBase, IDisposable
    {
        /// <summary>
        /// The UI text for retry button label.
        /// </summary>
        public string RetryButtonLabel { get; set; } = constants.icTextRetryLabel;

        /// <summary>
        /// The UI text for capture text in progress.
        /// </summary>
        public string CaptureInProgressText { get; set; } = constants.icCaptureInProgress;
    }
}
