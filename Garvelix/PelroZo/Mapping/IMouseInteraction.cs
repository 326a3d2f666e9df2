using System.Windows.Forms;
using Garvelix.Mapping;

namespace Garvelix.PelroZo.Mapping
{
    /// <summary>
    /// An interface for an object that interacts with mouse action on the map.
    /// </summary>
    interface IMouseInteraction
    {
        /// <summary>
        /// Gets or sets the map control.
        /// </summary>
        /// <value>The map control.</value>
        MapView MapControl
        { get; set; }
        /// <summary>
        /// Called when the mouse is pressed down onto the map.
        /// </summary>
        /// <param name="o">The object being clicked on</param>
        /// <param name="position">The position of the mouse cursor in lat/long coordinates.</param>
        /// <param name="button">The mouse button that caused the event</param>
        /// <param name="canDrag">If this is set to true, this makes this object draggable</param>
        bool MouseDown(object o, EarthPosition position, MouseButtons button, out bool canDrag);
        /// <summary>
        /// Called when a double click event has occurred.
        /// </summary>
        /// <param name="o">the object the mouse is currently hovering over</param>
        void DoubleClick(object o);
        /// <summary>
        /// Called when a dragging event has started.
        /// </summary>
        /// <param name="o">Ths object being clicked on</param>
        /// <param name="position">The position of the mouse cursor in lat/long coordinates.</param>
        void DragStarted(object o, EarthPosition position);
        /// <summary>
        /// Called periodically while the object is being dragged.
        /// </summary>
        /// <param name="position">The position of the mouse cursor in lat/long coordinates.</param>
        void DragMove(EarthPosition position);
        /// <summary>
        /// Called when the drag has stopped either through cancellation or through the 
        /// mouse button being released.
        /// </summary>
        /// <param name="position">The position of the mouse cursor in lat/long coordinates.</param>
        /// <param name="cancelled">Whether the interaction is cancelled or not.</param>
        void DragStopped(EarthPosition position, bool cancelled);
    }
}
