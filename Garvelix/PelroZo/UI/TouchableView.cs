/*
 * Turns left-button mouse input into touch-style gestures (tap, double tap, long press, pan and
 * four-direction swipe) and hands each one to the ITouchRecipient returned by
 * DetermineGestureRecipient, which is the view itself by default. Mouse-down captures the mouse,
 * records the start point and restarts the shared long-press timer. Leaving the system drag zone
 * starts a pan or a swipe according to MoveGestureType. Releasing without such a move gives a tap
 * or double tap, and the timer firing while the press still waits gives a long press. The captured
 * view, both timers and the movement list are static and shared by every instance, so only one
 * view tracks a press at a time; pan steps are time-stamped so that the release can report a
 * velocity.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Garvelix.PelroZo.Mapping;
using System.Collections.Generic;

namespace Garvelix.PelroZo.UI
{
	internal class TouchableView : Control, ITouchRecipient
	{
		#region Private fields

		// Instance fields
		private Point dragStartPoint = new Point(-1, -1);
		/// <summary>
		/// Position at the previous pan step; the deltas stored in movements are measured from
		/// here, not from the start.
		/// </summary>
		private Point dragLastPoint;
		/// <summary>
		/// Milliseconds a press must be held to count as a long press, shared by all views through
		/// the static timer.
		/// </summary>
		private static int longPressDelay = 800;
		private Point lastTapPoint;
		/// <summary>
		/// True from mouse-down until the press becomes a pan, swipe, long press or tap; a tap or
		/// long press can fire only while it is set.
		/// </summary>
		private bool waitingForGesture;
		/// <summary>
		/// Set when a pan or swipe starts and cleared when it ends, so non-null means a move
		/// gesture is in progress.
		/// </summary>
		private ITouchRecipient touchRecipient;
		private bool enableGestures = true;
		private MoveGestureType moveGestureType;
		/// <summary>
		/// Tick count of the last single tap, which is the first half of a possible double tap.
		/// </summary>
		private int lastTap = Int32.MinValue;

		// Static fields
		private static TouchableView captureControl;
		/// <summary>
		/// Polls every 100 ms while a view holds capture, to detect capture that was lost without a
		/// mouse-up.
		/// </summary>
		private static Timer mouseLostCaptureTimer;
		private static Timer mouseLongPressTimer;

		// Static fields, instance state
		private static List<KeyValuePair<int, PointF>> movements;

		#endregion Private fields

		#region Constructors

		public TouchableView()
		{
			// We are double-buffered and respond to resize
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);

			// Create the lost capture timer if neccessary
			if(mouseLostCaptureTimer == null)
			{
				mouseLostCaptureTimer = new Timer();
				mouseLostCaptureTimer.Interval = 100;
				// The handler is bound to the first view created, but it reads only the static
				// captureControl, so it serves every view.
				mouseLostCaptureTimer.Tick += new EventHandler(OnMouseLostCaptureTimerTick);
			}

			// Create the long press timer if neccessary
			if(mouseLongPressTimer == null)
			{
				mouseLongPressTimer = new Timer();
				mouseLongPressTimer.Interval = TouchableView.LongPressDelay;
				mouseLongPressTimer.Tick += new EventHandler(OnMouseLongPressTimerTick);
			}
		}

		#endregion Constructors

		#region Override methods

		protected virtual void Draw(Garvelix.PelroZo.Drawing.DrawingContext context)
		{
		}

		/// <summary>
		/// Sealed so that subclasses paint through Draw; the drawing context is disposed after each
		/// paint.
		/// </summary>
		protected sealed override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			using(Garvelix.PelroZo.Drawing.DrawingContext context = new Garvelix.PelroZo.Drawing.DrawingContext(e.Graphics))
			{
				this.Draw(context);
			}
			base.OnPaint(e);
		}

		#endregion Override methods

		#region Public methods

		public void SetBackgroundColor(System.Drawing.Color color)
		{
			this.BackColor = color;
		}

		public void Layout(System.Drawing.Rectangle bounds)
		{
			base.SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		}

		/// <summary>
		/// Sealed; subclasses override the parameterless OnResize instead.
		/// </summary>
		protected sealed override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.OnResize();
		}

		protected virtual void OnResize()
		{
		}

		/// <summary>
		/// Transforms a point from touch (mouse) coordinates. The default implementation does nothing.
		/// </summary>
		/// <param name="location">Location in physical display coordinates.</param>
		public virtual void OnTransformTouchCoordinates(ref PointF location)
		{
		}

		private PointF GetTransformedLocation(PointF location)
		{
			OnTransformTouchCoordinates(ref location);
			return location;
		}

		/// <summary>
		/// Controls should use this instead of calling .Invalidate() directly, so that it can be changed later if necessary.
		/// </summary>
		public void RequestRedraw()
		{
			this.Invalidate();
		}

		#endregion Public methods

		#region Public properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static int LongPressDelay
		{
			get
			{
				return TouchableView.longPressDelay;
			}
			set
			{
				TouchableView.longPressDelay = value;
				// Keeps the shared timer in step with the new delay.
				if(mouseLongPressTimer != null)
					mouseLongPressTimer.Interval = value;
			}
		}

		#endregion Public properties

		#region Event handling

		public event EventHandler<GestureEventArgs> Gesture;

		protected virtual void OnGesture(GestureEventArgs e)
		{
			if(Gesture != null)
				Gesture(this, e);
		}

		#endregion Event handling

		#region ITouchRecipient Members

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MoveGestureType MoveGestureType
		{
			get { return this.moveGestureType; }
			set { this.moveGestureType = value; }
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Releasing capture raises OnMouseCaptureChanged, which ends any pan in progress.
			if(e.KeyCode == Keys.Escape && this.Capture)
				this.Capture = false;
		}

		protected override void OnMouseCaptureChanged(EventArgs e)
		{
			base.OnMouseCaptureChanged(e);

			if(this.IsDisposed)
				return;

			// Get the position that the mouse button was released at
			FinishLongGestureIfNecessary(this.PointToClient(Cursor.Position));
		}

		private void OnMouseLostCaptureTimerTick(object sender, EventArgs e)
		{
			if(!TouchableView.captureControl.Capture)
			{
				// The timer is disabled before LoseCapture, so the check stops once capture is
				// gone.
				TouchableView.mouseLostCaptureTimer.Enabled = false;
				LoseCapture();
			}
		}

		private void OnMouseLongPressTimerTick(object sender, EventArgs e)
		{
			mouseLongPressTimer.Enabled = false;
			// A long press fires only if the same press still holds capture and has not become a
			// pan, swipe or tap.
			if(TouchableView.captureControl != null && TouchableView.captureControl.Capture && TouchableView.captureControl.waitingForGesture)
			{
				// The long press is reported at the start point, not at the current cursor
				// position.
				Point untransformedLocation = TouchableView.captureControl.dragStartPoint;
				PointF transformedLocation = TouchableView.captureControl.GetTransformedLocation(TouchableView.captureControl.dragStartPoint);
				TouchableView.captureControl.DetermineGestureRecipient(MapGestureType.LongPress, untransformedLocation, transformedLocation, null).TouchLongPress(transformedLocation);
				// Checked again because the recipient's TouchLongPress may have ended capture,
				// which clears captureControl.
				if(TouchableView.captureControl != null)
					TouchableView.captureControl.waitingForGesture = false;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EnableGestures
		{
			get
			{
				return this.enableGestures;
			}
			set
			{
				this.enableGestures = value;
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			// The (-1,-1) sentinel stops OnMouseMove from treating later moves as a drag.
			dragStartPoint = new Point(-1, -1);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if(e.Button == MouseButtons.Left)
				this.Focus();

			if(e.Button == MouseButtons.Left && this.EnableGestures)
			{
				// Drops a recipient left over from an earlier press, such as a flick that never
				// reached a swipe.
				EnsureNoTouchRecipient();
				this.waitingForGesture = true;
				this.dragStartPoint = new Point(e.X, e.Y);
				this.dragLastPoint = this.dragStartPoint;
				// Record mouse/touch movements in this session for speed calculation on swipes.
				if(movements == null)
				{
					movements = new List<KeyValuePair<int, PointF>>();
				}
				else
				{
					// A single list is shared by all views and reused for each press.
					movements.Clear();
				}
			}
			// Capture is taken for any button, not only the left one; SetCaptured then registers
			// this view.
			if(!this.Capture)
				this.Capture = true;
			if(this.Capture)
				SetCaptured(this);
		}

		private void EnsureNoTouchRecipient()
		{
			if(this.touchRecipient != null)
				this.touchRecipient = null;
		}

		private static void SetCaptured(TouchableView control)
		{
			if(TouchableView.captureControl != null)
				LoseCapture();
			TouchableView.captureControl = control;
			TouchableView.mouseLostCaptureTimer.Enabled = true;

			TouchableView.mouseLongPressTimer.Enabled = false;
			// Disabling and then enabling restarts the long-press countdown from this press.
			TouchableView.mouseLongPressTimer.Enabled = true;
		}

		private static void LoseCapture()
		{
			if(TouchableView.captureControl != null)
			{
				TouchableView.mouseLongPressTimer.Enabled = false;
				// Called directly so the previous view finishes its pan even if no capture change
				// was reported.
				TouchableView.captureControl.OnMouseCaptureChanged(EventArgs.Empty);
				TouchableView.captureControl = null;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if(e.Button == MouseButtons.Left && this.dragStartPoint != new Point(-1, -1))
			{
				if(this.waitingForGesture)
				{
					// A section of code to establish whether this is a Pan gesture or not...
					RectangleF noPanDeltaZone = new Rectangle(this.dragStartPoint.X, this.dragStartPoint.Y, 0, 0);
					noPanDeltaZone.Inflate(SystemInformation.DragSize);
					// The zone is the start point grown by SystemInformation.DragSize on every
					// side; for example, with a 4x4 drag size the pointer must leave an 8x8 box
					// centred on the start.
					if(!noPanDeltaZone.Contains(e.X, e.Y))
					{
						PointF delta = new PointF(e.X - this.dragLastPoint.X, e.Y - this.dragLastPoint.Y);
						if(MoveGestureType == MoveGestureType.Pan)
						{
							this.touchRecipient = DetermineGestureRecipient(MapGestureType.Pan, this.dragStartPoint, GetTransformedLocation(this.dragStartPoint), delta);
							this.touchRecipient.TouchPanStarted(GetTransformedLocation(this.dragStartPoint));
						}
						else if(this.MoveGestureType == MoveGestureType.Flick)
						{
							this.touchRecipient = DetermineGestureRecipient(MapGestureType.Swipe, this.dragStartPoint, GetTransformedLocation(this.dragStartPoint), delta);
						}
						// Cleared whatever the MoveGestureType, so a drag past the zone never ends
						// as a tap or long press.
						this.waitingForGesture = false;
					}
				}
				if(this.touchRecipient != null)
				{
					if(this.MoveGestureType == MoveGestureType.Pan)
					{
						// Movement since the previous step, stored with its tick count for
						// CalculateSpeed.
						PointF delta = new PointF(e.X - this.dragLastPoint.X, e.Y - this.dragLastPoint.Y);
						// Record mouse/touch movements in this session for speed calculation on swipes.
						movements.Add(new KeyValuePair<int, PointF>(Environment.TickCount, delta));
						this.dragLastPoint = new Point(e.X, e.Y);
						PointF totalDelta = new Point(e.X - this.dragStartPoint.X, e.Y - this.dragStartPoint.Y);
						PointF point = new PointF(e.X, e.Y);
						// Final parameter is 1 for one finger, 2 for two fingers.
						this.touchRecipient.TouchPanMoved(point, GetTransformedLocation(point), totalDelta, 1);
					}
					else if(MoveGestureType == MoveGestureType.Flick)
					{
						// Only a swipe in one of the four cardinal directions is supported.
						float range = Drawing.ScaledRendering.DotsPerInch;
						// -1 is a sentinel meaning no direction was detected.
						SwipeDirection swipeDirection = (SwipeDirection)(-1);
						if(e.Y < this.dragStartPoint.Y - range && Math.Abs((e.X - this.dragStartPoint.X)) <= range / 2)
							swipeDirection = SwipeDirection.Up;
						else if(e.Y > this.dragStartPoint.Y + range && Math.Abs((e.X - this.dragStartPoint.X)) <= range / 2)
							swipeDirection = SwipeDirection.Down;
						else if(e.X < this.dragStartPoint.X - range && Math.Abs((e.Y - this.dragStartPoint.Y)) <= range / 2)
							swipeDirection = SwipeDirection.Left;
						else if(e.X > this.dragStartPoint.X + range && Math.Abs((e.Y - this.dragStartPoint.Y)) <= range / 2)
							swipeDirection = SwipeDirection.Right;
						if(swipeDirection != (SwipeDirection)(-1)) // Did this mousemove generate a swipe?
						{
							// The drag is reset and capture released before the recipient is
							// notified; the recipient is kept in a local so the call still reaches
							// it if releasing capture changes the field.
							this.dragStartPoint = new Point(-1, -1);
							ITouchRecipient recipient = this.touchRecipient;
							this.Capture = false;
							recipient.TouchSwipe(swipeDirection);
							this.touchRecipient = null;
						}
					}
				}

			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if(this.EnableGestures)
			{
				if(TouchableView.captureControl == this)
				{
					TouchableView.mouseLostCaptureTimer.Enabled = false;
					TouchableView.captureControl = null;
					// Releasing Capture raises OnMouseCaptureChanged, which ends a pan at the
					// cursor position; the following call acts only if a pan is still in progress.
					this.Capture = false;

					// Get the position that the mouse button was released at
					FinishLongGestureIfNecessary(new PointF(e.X, e.Y));
				}

				if(e.Button == MouseButtons.Left && this.waitingForGesture)
				{
					// Standard Gestures
					if(Environment.TickCount < this.lastTap + SystemInformation.DoubleClickTime)
					{
						// Was the second tap close to the first?
						if(Drawing.PolygonUtilities.CalculateDistance(this.lastTapPoint, this.dragStartPoint) < SystemInformation.DoubleClickSize.Width)
						{
							this.DetermineGestureRecipient(MapGestureType.DoubleTap, this.dragStartPoint, this.GetTransformedLocation(this.dragStartPoint), null).TouchDoubleTap(this.GetTransformedLocation(this.dragStartPoint));
							// Reset so that a third tap starts a new pair instead of completing
							// another double tap.
							this.lastTap = Int32.MinValue;
						}
						else
						{
							// Too far from the previous tap, so it counts as a single tap and
							// becomes the new first tap.
							this.DetermineGestureRecipient(MapGestureType.Tap, this.dragStartPoint, this.GetTransformedLocation(this.dragStartPoint), null).TouchTap(this.GetTransformedLocation(this.dragStartPoint));
							this.lastTap = Environment.TickCount;
							this.lastTapPoint = dragStartPoint;
						}
					}
					else
					{
						// One finger tap/long tap for marking something
						this.DetermineGestureRecipient(MapGestureType.Tap, this.dragStartPoint, this.GetTransformedLocation(this.dragStartPoint), null).TouchTap(this.GetTransformedLocation(this.dragStartPoint));
						this.lastTap = Environment.TickCount;
						this.lastTapPoint = dragStartPoint;
					}
					this.waitingForGesture = false;
				}
				// Reset for every button, so later moves without a new press are ignored.
				this.dragStartPoint = new Point(-1, -1);
			}
		}

		private void FinishLongGestureIfNecessary(PointF point)
		{
			// Only a pan is finished here; a flick recipient is cleared by the next mouse-down.
			if(this.touchRecipient != null && this.MoveGestureType == MoveGestureType.Pan)
			{
				// The last segment is added so that the velocity includes the final movement.
				PointF delta = new PointF(point.X - this.dragLastPoint.X, point.Y - this.dragLastPoint.Y);
				movements.Add(new KeyValuePair<int, PointF>(Environment.TickCount, delta));
				PointF velocity = CalculateSpeed(250);

				PointF totalDelta = new PointF(point.X - this.dragStartPoint.X, point.Y - this.dragStartPoint.Y);
				this.touchRecipient.TouchPanStopped(GetTransformedLocation(point), totalDelta, velocity, 1);
				this.touchRecipient = null;
			}
		}

		/// <summary>
		/// Calculates the user mouse velocity for the passed number of milliseconds.
		/// </summary>
		/// <param name="milliseconds">Number of milliseconds to use to calculate velocity</param>
		/// <returns>The velocity in pixels per second, as calculated for the mouse movements in the last 'milliseconds'.</returns>
		private PointF CalculateSpeed(int milliseconds)
		{
			int tickCount = Environment.TickCount;
			PointF total = new PointF(0, 0);
			int periodMeasured = 0;
			// Walks from newest to oldest, summing deltas younger than the window; periodMeasured
			// ends as the age of the oldest sample included. Samples 40, 90 and 300 ms old with a
			// 250 ms window sum the first two, and periodMeasured is 90.
			for(int i = movements.Count - 1; i >= 0; i--)
			{
				KeyValuePair<int, PointF> movement = movements[i];
				int thisMovementDuration = tickCount - movement.Key;
				if(thisMovementDuration >= milliseconds)
					break;
				total.X += movement.Value.X;
				total.Y += movement.Value.Y;
				periodMeasured = thisMovementDuration;
			}
			if(total.X == 0 && total.Y == 0)
				return PointF.Empty;
			// A lone sample recorded in the same tick has age 0 and gives no velocity.
			if(periodMeasured == 0)
				return PointF.Empty;
			// When the samples span less than the window, the total is scaled up, e.g. by 2.5 for a
			// 100 ms span with a 250 ms window.
			if(periodMeasured < milliseconds)
			{
				// No movement this far back in history -- extrapolate the velocity from the entire effective gesture.
				total.X *= ((float)milliseconds / periodMeasured);
				total.Y *= ((float)milliseconds / periodMeasured);
			}
			float seconds = milliseconds / 1000.0f;
			// The net effect is total distance divided by periodMeasured: 30 px over 90 ms becomes
			// 83.3 after scaling, then 333 px/s.
			return new PointF(total.X / seconds, total.Y / seconds);
		}

		/// <summary>
		/// Overrides can route each gesture elsewhere; data carries the pan delta for pan and swipe
		/// starts and is null otherwise.
		/// </summary>
		public virtual ITouchRecipient DetermineGestureRecipient(MapGestureType type, PointF untransformedLocation, PointF location, object data)
		{
			return this;
		}

		public virtual void TouchPanStarted(PointF startPoint)
		{
		}

		public virtual void TouchPanMoved(PointF untransformedCurrentPoint, PointF currentPoint, PointF delta, int numberOfTouches)
		{
		}

		public virtual void TouchPanStopped(PointF finalPoint, PointF delta, PointF velocity, int numberOfTouches)
		{
		}

		public virtual void TouchPinchStarted(PointF startPoint)
		{
		}

		public virtual void TouchPinchMoved(PointF untransformedCurrentPoint, PointF transformedCurrentPoint, float currentScale)
		{
		}

		public virtual void TouchPinchStopped(float finalScale)
		{
		}

		public virtual void TouchTap(PointF point)
		{
		}

		public virtual void TouchDoubleTap(PointF point)
		{
		}

		public virtual void TouchLongPress(PointF point)
		{
		}

		public virtual void TouchDoubleLongPress(PointF p1, PointF p2)
		{
		}

		public virtual void TouchSwipe(SwipeDirection direction)
		{
			// By default only swipes raise the Gesture event; the other touch handlers do nothing
			// until overridden.
			OnGesture(new GestureEventArgs(direction));
		}

		public virtual bool WouldLikeGesture(MapGestureType type, PointF location, object data)
		{
			return true;
		}

		#endregion
	}

	/// <summary>
	/// Carries the swipe direction reported through the Gesture event.
	/// </summary>
	internal class GestureEventArgs : EventArgs
	{
		private SwipeDirection type;

		public GestureEventArgs(SwipeDirection type)
		{
			this.type = type;
		}

		public SwipeDirection Type
		{
			get
			{
				return this.type;
			}
		}
	}
}
