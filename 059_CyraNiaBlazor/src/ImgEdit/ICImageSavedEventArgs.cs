/*
 * Event payload that carries a saved image as a raw byte array, stored as given.
 */
using CyraNia.Blazor.Common;

namespace CyraNia.Blazor.ImgEdit
{
    public class ICImageSavedEventArgs :EventArgs
    {
        byte[] imageOutput;
        public byte[] ImageOutput
        {
            get { return imageOutput; }
            set { imageOutput = value; }
        }
    }
}
