/*
 * Defines callbacks for touch gestures: pan and pinch report start, move and stop, while tap,
 * double tap, long press and swipe arrive as single events.
 */
using System.Drawing;
using Garvelix.PelroZo.UI;

namespace Garvelix.PelroZo.Mapping
{
    internal interface ITouchRecipient
    {
        void TouchPanStarted(PointF startPoint);
        void TouchPanMoved(PointF untransformedCurrentPoint, PointF currentPoint, PointF delta, int numberOfTouches);
        void TouchPanStopped(PointF finalPoint, PointF delta, PointF velocity, int numberOfTouches);
        void TouchPinchStarted(PointF startPoint);
        void TouchPinchMoved(PointF untransformedCurrentPoint, PointF transformedCurrentPoint, float currentScale);
        void TouchPinchStopped(float finalScale);
        void TouchTap(PointF point);
        void TouchDoubleTap(PointF point);
        void TouchLongPress(PointF point);
        /// <summary>
        /// Returns whether this recipient wants a gesture of the given type at that location; the
        /// data argument is untyped.
        /// </summary>
        bool WouldLikeGesture(MapGestureType type, PointF location, object data);
        void TouchSwipe(SwipeDirection direction);
    }
}
