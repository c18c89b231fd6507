/*
 * Bindable print settings for an image document: annotations on or off, page size template, page
 * selection (an option, a single page or an explicit range) and PDF output. Each setter stores its
 * value and then raises PropertyChanged with the property's name, even when the value is
 * unchanged, so bound UI refreshes on every assignment.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CyraNia.Blazor.Common;
using CyraNia.Blazor.Models;

namespace CyraNia.Blazor.ImgEdit
{

    public class ICImagePrintValues : INotifyPropertyChanged
    {
        bool printWithAnnotations;
        ICImageSizeTemplate printPageSize;
        ICImagePrintPageOptions imagePrintPageOptions;
        int printPage;
        List<int> printPageRange;
        bool printToPDF;
        /// <summary>
        /// Defaults are an A4 page size, the All page option and an empty range; PrintPage starts
        /// at 0 and both flags at false.
        /// </summary>
        public ICImagePrintValues()
        {
            printPageSize = ICImageSizeTemplate.Template_A4;
            imagePrintPageOptions = ICImagePrintPageOptions.All;
            printPageRange = new List<int>();
        }
        public event PropertyChangedEventHandler PropertyChanged;

        public bool PrintWithAnnotations
        {
            get { return printWithAnnotations; }
            set { printWithAnnotations = value; OnPropertyChanged(nameof(PrintWithAnnotations)); }
        }

        public ICImageSizeTemplate PrintPageSize
        {
            get { return printPageSize; }
            set { printPageSize = value; OnPropertyChanged(nameof(PrintPageSize)); }
        }

        public ICImagePrintPageOptions ImagePrintPageOptions
        {
            get { return imagePrintPageOptions; }
            set { imagePrintPageOptions = value; OnPropertyChanged(nameof(ImagePrintPageOptions)); }
        }

        public int PrintPage
        {
            get { return printPage; }
            set { printPage = value; OnPropertyChanged(nameof(PrintPage)); }
        }

        /// <summary>
        /// Only replacing the list raises PropertyChanged; adding to or removing from the current
        /// list does not.
        /// </summary>
        public List<int> PrintPageRange
        {
            get { return printPageRange; }
            set { printPageRange = value; OnPropertyChanged(nameof(PrintPageRange)); }
        }

        public bool PrintToPDF
        {
            get { return printToPDF; }
            set { printToPDF = value; OnPropertyChanged(nameof(PrintToPDF)); }
        }

        /// <summary>
        /// With no subscribers this does nothing; an omitted name defaults to the calling member.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
