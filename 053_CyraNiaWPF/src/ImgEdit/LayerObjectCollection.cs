/*
 * Holds a list of g items with a layer-objects reference, a modified flag and four callback
 * fields, and declares the callback delegate types. The constructor creates only the list, so the
 * other fields start as null or false.
 */
using System.Windows;

namespace CyraNia.WPF.ImgEdit {
    internal sealed class LayerObjectCollection {

        private System.Collections.Generic.List<g> items;

        private Imaging.Layers.ICLayerObjects layerObjects;

        private bool isModified;

        private ObjectChangedHandler objectChanged;

        private ObjectMovedHandler objectMoved;

        private ObjectAddedHandler objectAdded;

        private ObjectRemovedHandler objectRemoved;

        internal LayerObjectCollection() {
            items = new System.Collections.Generic.List<g>();
        }
 
        /// <summary>
        /// Unlike the other three callbacks, this one also passes a destination point and a size.
        /// </summary>
        internal delegate void ObjectMovedHandler(g sender, Point ptMoveTo, Size sz);

        internal delegate void ObjectAddedHandler(g sender);

        internal delegate void ObjectRemovedHandler(g sender);

        internal delegate void ObjectChangedHandler(g sender);
    }
}
