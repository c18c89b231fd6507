using System;
using System.Collections.Generic;
using CyraNia.Imaging;

namespace CyraNia.WPF.Imaging
{
    /// <summary>
    /// The members ImgThumbnails.cs calls and lacks: the thumbnail updates its image manager and
    /// loader handlers queue on the UI thread, and the checks of its collections.
    /// </summary>
    public partial class ImgThumbnails
    {
        /// <summary>
        /// The public changes of ImageThumbnailObjects are refused at design time, where the
        /// control builds no thumbnails.
        /// </summary>
        internal bool CanModifyItems()
        {
            return !ForDesign;
        }

        /// <summary>
        /// Whether a file collection entry stands for the thumbnail object: by its id, or, for the
        /// entries added without one, by its file path and bytes.
        /// </summary>
        private static bool IsThumbnailItemOf(ThumbnailItem item, ThumbnailObject value)
        {
            if (!string.IsNullOrEmpty(item.UID)) return item.UID == value.Id;
            return item.FilePath == value.ThumbnailFilePath && item.FileSource == value.ThumbnailFileSource;
        }

        /// <summary>
        /// Shows a thumbnail the loader made, on the tile of its page or file.
        /// </summary>
        private void UpdateLoadedThumbnail(PageThumbnail thumbnail, int pageNumber)
        {
            ThumbnailObject value = thumbnailObjects == null ? null : thumbnailObjects[pageNumber];
            if (value == null || value.Thumbnail == null || thumbnail == null) return;
            value.SetThumbnailSource(thumbnail.ThumbnailSource);
            value.Thumbnail.LoadIcon(thumbnail.ThumbnailSource);
            value.Thumbnail.UseBusyIndicator = false;
            if (thumbnailLoaded != null) thumbnailLoaded(this, value);
        }

        /// <summary>
        /// The manager's page collection changed: the thumbnails are built again when their
        /// number no longer matches the pages (the page handlers keep them in step otherwise).
        /// </summary>
        private void UpdatePageCollection(ImageCollectionChangedEventArgs arguments)
        {
            if (loadDirectory || thumbnailObjects == null || arguments.TotalPages == thumbnailObjects.Count) return;
            loadThumbnailsEvents = canLoadThumbnails = false;
            ClearThumbnails();
            if (arguments.TotalPages > 0) InitializeThumbnails();
        }

        /// <summary>
        /// A page was inserted at position: a new tile goes there.
        /// </summary>
        private void UpdateInsertedPage(int position)
        {
            ThumbnailObject t = new ThumbnailObject();
            t.Thumbnail = new Thumbnail();
            t.Thumbnail.RealThumbnail = t;
            ThumbnailObjectInserted(position < thumbnailObjects.Count ? position : -1, t);
        }

        /// <summary>
        /// The page at index was deleted: its tile goes, and the selection follows the pages.
        /// </summary>
        private void UpdateDeletedPage(int index)
        {
            if (thumbnailObjects[index] == null) return;
            thumbnailObjects.RemoveAt(index);
            if (selectedThumbnails != null)
            {
                selectedThumbnails.Remove(index);
                for (int i = 0; i < selectedThumbnails.Count; i++)
                    if (selectedThumbnails[i] > index) selectedThumbnails[i]--;
            }
            if (currentThumbnailIndex == index) currentThumbnailIndex = -1;
            else if (currentThumbnailIndex > index) currentThumbnailIndex--;
        }

        /// <summary>
        /// A page moved from fromIndex to toIndex: its tile moves with it, the captions follow the
        /// new order.
        /// </summary>
        private void UpdateMovedPage(int fromIndex, int toIndex)
        {
            if (fromIndex == toIndex || thumbnailObjects[fromIndex] == null || thumbnailObjects[toIndex] == null) return;
            List<ThumbnailObject> order = new List<ThumbnailObject>();
            foreach (ThumbnailObject th in thumbnailObjects) order.Add(th);
            ThumbnailObject moved = order[fromIndex];
            order.RemoveAt(fromIndex);
            order.Insert(toIndex, moved);
            thumbnailObjects.ClearSilently();
            for (int i = 0; i < order.Count; i++)
            {
                thumbnailObjects.AddSilently(order[i]);
                order[i].ThumbnailCaption = defaultThumbnailCaption + (showCaptionNumbers ? (captionStartNumber + i).ToString() : string.Empty);
            }
            if (currentThumbnailIndex == fromIndex)
            {
                currentThumbnailIndex = toIndex;
                SetThumbnailSelection(toIndex);
            }
            RefreshThumbnails();
        }

        /// <summary>
        /// A page was edited: its thumbnail is made again.
        /// </summary>
        private void UpdateChangedPage(int index)
        {
            ImgThumbnailsRefresh(index);
        }
    }
}
