/*
 * Shows a pannable, zoomable map as a WinForms control. A MercatorProjection holds the current
 * camera, and each change to it either just repaints (during touch or wheel zooming) or sets
 * pendingRender, so the next paint starts a background job on MapRendererAsynchronous. Finished
 * jobs and previews come back on the renderer's thread. They are marshalled to the UI thread and
 * kept as three bitmaps (primary, render-ahead and preview), which each paint moves, stretches or
 * skews onto the current view until a fresh render arrives. Overlays sit in a list sorted by
 * Layer: they are drawn above the map, hit-tested after map entities, and searched from the top
 * for hot elements and gestures. Arrow keys, the mouse wheel and touch pans move the camera,
 * either directly or through a timed animation that eases the centre along a rhumb line toward a
 * target projection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Garvelix.Mapping;
using Garvelix.Mapping.Managers;
using Garvelix.PelroZo.Drawing;
using Garvelix.PelroZo.UI;
using Math = System.Math;

namespace Garvelix.PelroZo.Mapping
{
    internal class MapView : TouchableView
    {
        /// <summary>
        /// The live camera. Its VisibleAreaChanged, ScaleChanged and RotationChanged events all
        /// feed OnProjectionChanged, so any assignment to it either repaints or requests a render.
        /// </summary>
        private MercatorProjection projection;
        private MapRendererAsynchronous renderer;
        /// <summary>
        /// Last completed normal render. It is painted above the other two bitmaps and is the one
        /// HitTest searches for entities.
        /// </summary>
        private MapRenderResult primaryMap;
        /// <summary>
        /// Result of a job flagged RenderAhead, requested only after a complete primary map and
        /// only when a RenderAhead handler supplies a projection. It is painted underneath while
        /// the primary may not cover the view.
        /// </summary>
        private MapRenderResult renderAheadMap;
        /// <summary>
        /// Partial picture sent by the renderer while a job is still running. It is released when
        /// the next normal result arrives.
        /// </summary>
        private MapRenderResult previewMap;
        private List<MapOverlay> overlays;
        private MapRenderingEnvironment overlaysRenderingEnvironment;

        private object hotElement;
        /// <summary>
        /// Starts true so the first paint requests a render. InvalidateMap sets it, and
        /// RenderMapsAsynchronous clears it when it starts a job. Code that moves the camera frame
        /// by frame saves and restores it, so those moves don't each queue a render.
        /// </summary>
        private bool pendingRender = true;

        private Control topCentreView;

        /// <summary>
        /// Limits on Projection.Scale, where a larger value shows more ground. Only the mouse wheel
        /// path clamps to them.
        /// </summary>
        private float minScale = 2000f;
        private float maxScale = 15000000f;

        /// <summary>
        /// Endpoints of the current animation: startProjection is a clone of the camera taken at
        /// start, and finishProjection is the caller's target object.
        /// </summary>
        private MercatorProjection startProjection;
        private MercatorProjection finishProjection;
        /// <summary>
        /// Ticks every 20 ms while an animation runs. Its IsEnabled doubles as the IsAnimating
        /// flag.
        /// </summary>
        private IndependentTimer momentumTimer;
        /// <summary>
        /// 200 ms settle delay, restarted by every wheel event. When it fires, the wheel zoom
        /// counts as finished and a full render is requested.
        /// </summary>
        private IndependentTimer zoomTimer;
        /// <summary>
        /// Environment.TickCount at the start of the animation, and the animation length in
        /// milliseconds.
        /// </summary>
        private int animationStart;
        private int animationDuration;
        /// <summary>
        /// While true, camera changes only repaint the cached bitmaps, and VisibleWhenNoTouch
        /// overlay bodies and all overlay keys are left out.
        /// </summary>
        private bool touchInProgress;
        /// <summary>
        /// Helper for the pan now under way. It is null outside a pan, which makes TouchPanMoved
        /// ignore stray moves.
        /// </summary>
        private MapPanGesture panGesture;

        public event EventHandler TapOnMapBackground;
        public event EventHandler TouchInProgressChanged;
        public event EventHandler UserPanned;
        public event EventHandler UserZoomed;
        public event EventHandler<MapRenderAheadEventArgs> RenderAhead;
        public event EventHandler<BeforeOverlayRenderEventArgs> BeforeOverlayRender;
        public event EventHandler<MapGestureEventArgs> UserGesture;

        public MapView()
        {
            this.projection = new MercatorProjection(ScaledRendering.DotsPerInch);
            // These 100 by 100 bounds last until UpdateClientBounds sees a client size of at least
            // one pixel each way that differs from them.
            this.projection.ClientBounds = new RectangleF(0, 0, 100, 100);
            this.projection.VisibleAreaChanged += new EventHandler(this.OnProjectionChanged);
            this.projection.ScaleChanged += new EventHandler(this.OnProjectionChanged);
            this.projection.RotationChanged += new EventHandler(this.OnProjectionChanged);

            this.renderer = new MapRendererAsynchronous(new MapDataManager());
            this.renderer.AsyncRenderCompleted += new EventHandler<AsyncRenderCompletedEventArgs>(this.OnAsyncRenderCompleted);
            this.renderer.PreviewRender += new EventHandler<PreviewRenderEventArgs>(this.OnPreviewRender);
            // The renderer was built with its own manager, so this is a different instance and
            // passes the setter's inequality check. Going through the setter is what subscribes
            // MappedEntitiesChanged.
            this.MapData = new MapDataManager();

            this.momentumTimer = new IndependentTimer(TimeSpan.FromMilliseconds(20));
            this.momentumTimer.Tick += new EventHandler(this.OnMomentumTimerTick);

            this.zoomTimer = new IndependentTimer(TimeSpan.FromMilliseconds(200));
            this.zoomTimer.Tick += new EventHandler(this.OnZoomTimerTick);

            this.overlays = new List<MapOverlay>();
            this.overlaysRenderingEnvironment = new MapRenderingEnvironment();

            // Selectable lets the control take focus, which the arrow, plus and minus key handlers
            // need.
            this.SetStyle(ControlStyles.Selectable, true);
        }

        protected virtual void OnUserGesture(MapGestureEventArgs e)
        {
            this.UserGesture?.Invoke(this, e);
        }

        protected virtual void OnBeforeOverlayRender(BeforeOverlayRenderEventArgs e)
        {
            this.BeforeOverlayRender?.Invoke(this, e);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control TopCentreView
        {
            get { return this.topCentreView; }
            set
            {
                // Swaps the hosted child: the old one leaves Controls before the new one is added.
                // Assigning null simply removes the current one.
                if (value != this.topCentreView)
                {
                    if (this.topCentreView != null)
                    {
                        this.Controls.Remove(this.topCentreView);
                    }

                    this.topCentreView = value;

                    if (this.topCentreView != null)
                    {
                        this.Controls.Add(this.topCentreView);
                    }

                    this.LayoutSubviews();
                }
            }
        }

        internal void LayoutSubviews()
        {

        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float MinScale
        {
            get { return this.minScale; }
            set { this.minScale = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float MaxScale
        {
            get { return this.maxScale; }
            set { this.maxScale = value; }
        }

        public MapRenderer Renderer
        {
            get { return this.renderer; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MapDataManager MapData
        {
            // The manager lives on the renderer, not on this view, so the renderer always draws
            // from the manager this property returns.
            get { return this.renderer.MapData; }

            set
            {
                if (value != this.renderer.MapData)
                {
                    if (this.MapData != null)
                    {
                        // Unhooking the outgoing manager first stops a replaced manager from still
                        // calling InvalidateMap.
                        this.MapData.MappedEntitiesChanged -= new EventHandler(this.OnMappedEntitiesChanged);
                    }

                    this.renderer.MapData = value;
                    this.Invalidate();

                    if (this.MapData != null)
                    {
                        this.MapData.MappedEntitiesChanged += new EventHandler(this.OnMappedEntitiesChanged);
                    }
                }
            }
        }

        private void OnMappedEntitiesChanged(object sender, EventArgs e)
        {
            this.InvalidateMap();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowUserRotate { get { return false; } set { } }

        public MercatorProjection EffectiveProjection
        {
            // While animating this is the target, so arrow-key steps and renders are based on
            // where the camera is heading. Otherwise it is the live projection.
            get { return this.momentumTimer.IsEnabled ? this.finishProjection : this.Projection; }
        }

        public bool IsAnimating
        {
            get { return this.momentumTimer.IsEnabled; }
        }

        public bool AnimateTo(MercatorProjection targetProjection, int duration)
        {
            // Returns false, starting nothing, when the target has no area or already equals the
            // camera. A running animation is stopped, and the new one starts from the camera's
            // current mid-flight position, because startProjection is cloned from it.
            if (targetProjection.ClientBounds.Width <= 0 || targetProjection.ClientBounds.Height <= 0)
            {
                return false;
            }

            if (MercatorProjection.AreProjectionsEqual(targetProjection, this.Projection))
            {
                return false;
            }

            if (this.momentumTimer.IsEnabled)
            {
                this.momentumTimer.Stop();
            }

            this.startProjection = this.Projection.Clone();
            this.finishProjection = targetProjection;

            this.animationStart = Environment.TickCount;
            this.animationDuration = duration;

            this.momentumTimer.Start();

            // With an asynchronous renderer the destination map is requested at once, so it can
            // arrive while the camera is still moving. The job is sized to the target's bounds,
            // rounded up.
            if (this.renderer.Asynchronous)
            {
                using (Graphics graphics = this.CreateGraphics())
                {
                    Size pixelSize = new Size((int)Math.Ceiling(this.finishProjection.ClientBounds.Width), (int)Math.Ceiling(this.finishProjection.ClientBounds.Height));
                    this.StartAsyncRender(graphics, this.finishProjection, pixelSize, MapRenderJobFlags.None);
                }
            }
            return true; //it started an animation
        }

        public bool AnimateTo(Garvelix.Mapping.EarthPosition position, int duration)
        {
            // Only the centre changes; scale and rotation stay as they are.
            var target = this.Projection.Clone();
            target.CentrePoint = position;
            return this.AnimateTo(target, duration);
        }

        private void FinishAnimation()
        {
            // Snaps the camera to the exact target, since the last tick rarely lands on it.
            // pendingRender is restored so these final assignments don't queue a render beyond any
            // already requested. Touch is then cleared, which ends a momentum pan left open by
            // TouchPanStopped.
            if (this.IsAnimating)
            {
                bool pendingRender = this.pendingRender;
                this.momentumTimer.Stop();
                this.Projection.CentrePoint = this.finishProjection.CentrePoint;
                this.Projection.Scale = this.finishProjection.Scale;
                this.Projection.Rotation = this.finishProjection.Rotation;

                this.pendingRender = pendingRender;

                this.TouchInProgress = false;
            }
        }

        private void OnMomentumTimerTick(object sender, EventArgs e)
        {
            // Each tick recomputes the camera from the fixed start and finish, not from the
            // previous frame, so a late or skipped tick only makes the motion coarser. Once past
            // the duration, the camera is snapped to the target.
            int elapsed = Environment.TickCount - this.animationStart;
            if (elapsed > this.animationDuration)
            {
                this.FinishAnimation();
                return;
            }

            // Saved here and restored at the end, so the many frame-by-frame assignments never
            // request renders themselves; the destination render is requested separately.
            bool pendingRender = this.pendingRender;

            // time runs from 0 to 1. The centre eases out with sin and the scale eases in with 1 -
            // cos. At time 0.5 the centre has covered about 0.71 of the distance, but
            // PixelsPerMile only about 0.29 of its change.
            float time = (float)elapsed / this.animationDuration;
            float fraction = (float)Math.Sin(time * Math.PI / 2);
            float sizeFraction = (1 - (float)Math.Cos(time * Math.PI / 2));

            // Distance and heading come from the rhumb line between the fixed endpoints. The new
            // centre is the point that fraction of the distance along it.
            double distance = Garvelix.Mapping.RhumbLine.CalculateDistance(this.startProjection.CentrePoint, this.finishProjection.CentrePoint);
            double bearing = Garvelix.Mapping.RhumbLine.CalculateHeading(this.startProjection.CentrePoint, this.finishProjection.CentrePoint);

            // Rotation moves linearly with time, not with either eased fraction, and differences
            // under one degree are left untouched.
            double rotationDifference = Garvelix.Mapping.BearingUtilities.GetDifference(this.startProjection.Rotation, this.finishProjection.Rotation);

            if (Math.Abs(rotationDifference) >= 1)
            {
                //work out short direction, in case the finish is 360, and the start 2.
                this.Projection.Rotation = this.startProjection.Rotation + (float)rotationDifference * time;
            }

            this.Projection.CentrePoint = Garvelix.Mapping.RhumbLine.CalculatePosition(this.startProjection.CentrePoint, bearing, distance * fraction);

            this.Projection.PixelsPerMile = this.startProjection.PixelsPerMile + (this.finishProjection.PixelsPerMile - this.startProjection.PixelsPerMile) * sizeFraction;

            this.pendingRender = pendingRender;
        }

        private void DisposeRenderAheadMap()
        {
            if (this.renderAheadMap != null)
            {
                this.DisposeMapRenderResult(this.renderAheadMap);
                this.renderAheadMap = null;
            }
        }

        private void DisposeMapRenderResult(MapRenderResult result)
        {
            // Each stored result is released through its Layer. Callers clear or replace the field
            // afterwards.
            result.Layer.DisposeOrReturnToCache();
        }

        private void OnPreviewRender(object sender, PreviewRenderEventArgs e)
        {
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }

            GdiBitmap preview = GdiBitmapFactory.Instance.GetBitmapFromBufferedGraphics(e.Context, Size.Round(e.Projection.ClientBounds.Size));
            try
            {
                // The preview comes from the renderer's thread, so it is marshalled to the UI
                // thread. The catch absorbs a BeginInvoke failure if the handle is destroyed
                // between the check above and the call, and releases the preview.
                this.BeginInvoke(new EventHandler((a, b) => this.PreviewRenderArrived(e, preview)));
            }
            catch
            {
                preview.DisposeOrReturnToCache();
            }
        }

        /// <summary>
        /// Runs on the UI thread; a newer preview replaces the previous one and releases it.
        /// </summary>
        private void PreviewRenderArrived(PreviewRenderEventArgs e, GdiBitmap preview)
        {
            if (this.previewMap != null)
            {
                this.DisposeMapRenderResult(this.previewMap);
            }

            this.previewMap = new MapRenderResult(e.Job, preview);
            this.Invalidate();
        }

        private void OnAsyncRenderCompleted(object sender, AsyncRenderCompletedEventArgs e)
        {
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }

            // Completed results are handed to MapRenderResultArrived on the UI thread, which keeps
            // writes to the stored results on that thread.
            this.BeginInvoke(new EventHandler((a, b) => this.MapRenderResultArrived(e.Result)));
        }

        private void MapRenderResultArrived(MapRenderResult result)
        {
            // A render-ahead result only replaces the previous render-ahead map. A normal result
            // becomes the primary map and also drops the preview, which it supersedes.
            if ((result.Job.Flags & MapRenderJobFlags.RenderAhead) == MapRenderJobFlags.RenderAhead)
            {
                this.DisposeRenderAheadMap();
                this.renderAheadMap = result;
            }
            else
            {
                if (this.primaryMap != null)
                {
                    this.DisposeMapRenderResult(this.primaryMap);
                }

                this.primaryMap = result;

                if (this.previewMap != null)
                {
                    this.DisposeMapRenderResult(this.previewMap);
                    this.previewMap = null;
                }
            }

            // After a normal result, a render-ahead job is requested only if the renderer is idle,
            // no new render is queued, the primary map is complete, and a RenderAhead handler
            // fills in AheadProjection. In every other case the existing render-ahead map is
            // released.
            if ((result.Job.Flags & MapRenderJobFlags.RenderAhead) != MapRenderJobFlags.RenderAhead)
            {
                MapRenderAheadEventArgs renderAheadArgs = null;
                if (!this.renderer.Busy && !this.pendingRender && this.primaryMap != null)
                {
                    if (this.primaryMap.IsComplete)
                    {
                        renderAheadArgs = new MapRenderAheadEventArgs(this.Projection);
                        this.OnRenderAhead(renderAheadArgs);
                    }
                }

                if (renderAheadArgs != null && renderAheadArgs.AheadProjection != null)
                {
                    using (Graphics graphics = this.CreateGraphics())
                    {
                        // The job uses the handler's PixelSize, while StartAsyncRender sizes the
                        // buffer from AheadProjection's client bounds.
                        this.StartAsyncRender(graphics, renderAheadArgs.AheadProjection, renderAheadArgs.PixelSize, MapRenderJobFlags.RenderAhead);
                    }
                }
                else
                {
                    this.DisposeRenderAheadMap();
                }
            }

            // Overlays are told about every result, render-ahead ones included.
            foreach (MapOverlay overlay in this.overlays)
            {
                overlay.NotifyMapRenderResultArrived(result);
            }

            this.Invalidate();
        }

        private void OnMapDependentItemChanged(object sender, EventArgs e)
        {
            this.InvalidateMap();
        }

        private void OnProjectionChanged(object sender, EventArgs e)
        {
            // During a pan or wheel zoom the camera changes on every input event, so only a
            // repaint is done and the cached bitmaps are moved and scaled. Outside touch, each
            // change requests a real render. Overlays hear of the change in both cases.
            if (this.touchInProgress)
            {
                this.Invalidate();
            }
            else
            {
                this.InvalidateMap();
            }

            this.NotifyMapCameraChanged();
        }

        private void NotifyMapCameraChanged()
        {
            foreach (MapOverlay overlay in this.overlays)
            {
                overlay.NotifyMapCameraChanged();
            }
        }

        private void OnTerrainTilesChanged(object sender, EventArgs e)
        {
            this.InvalidateMap();
        }

        /// <summary>
        /// Calls made before the next paint coalesce: the first sets pendingRender and invalidates,
        /// and later ones do nothing until RenderMapsAsynchronous clears the flag and starts the
        /// job.
        /// </summary>
        public void InvalidateMap()
        {
            if (!this.pendingRender)
            {
                this.pendingRender = true;
                this.Invalidate();
            }
        }

        protected virtual void OnUserZoomed(EventArgs e)
        {
            if (this.UserZoomed != null)
            {
                this.UserZoomed(this, e);
            }
        }

        protected virtual void OnUserPanned(EventArgs e)
        {
            if (this.UserPanned != null)
            {
                this.UserPanned(this, e);
            }
        }

        protected virtual void OnTouchInProgressChanged(EventArgs e)
        {
            if (this.TouchInProgressChanged != null)
            {
                this.TouchInProgressChanged(this, e);
            }
        }

        protected virtual void OnTapOnMapBackground(EventArgs e)
        {
            if (this.TapOnMapBackground != null)
            {
                this.TapOnMapBackground(this, e);
            }
        }

        /// <summary>
        /// Overlays are removed from a copy of the list, because RemoveOverlay changes the list.
        /// Each is detached before being disposed. The renderer is disposed before the three stored
        /// results are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (MapOverlay overlay in this.overlays.ToArray())
                {
                    this.RemoveOverlay(overlay);
                    overlay.Dispose();
                }

                this.momentumTimer.Dispose();
                this.zoomTimer.Dispose();
                this.renderer.Dispose();

                this.DisposeRenderAheadMap();
                if (this.primaryMap != null)
                {
                    this.DisposeMapRenderResult(this.primaryMap);
                    this.primaryMap = null;
                }
                if (this.previewMap != null)
                {
                    this.DisposeMapRenderResult(this.previewMap);
                    this.previewMap = null;
                }
            }

            base.Dispose(disposing);
        }

        public MapHitTestResults HitTest(PointF projectionPoint, bool enlargeRectangles)
        {
            // Works in two parts: entities recorded in the primary map, ranked by a per-entity
            // measure, then overlay matches appended in overlay order. projectionPoint is in the
            // live projection. It passes through world coordinates into the primary map's own
            // platform coordinates, so hits still line up after the camera has moved since that
            // map was drawn.
            MapHitTestResults results = new MapHitTestResults();

            if (this.PrimaryMap != null)
            {
                List<EntityRenderResult> matches = new List<EntityRenderResult>();
                List<double> distances = new List<double>();

                Garvelix.Mapping.EarthPosition worldPoint = this.Projection.LocalToWorld(projectionPoint);
                PointF platformLocalPoint = this.PrimaryMap.Job.Projection.WorldToLocalPlatform(worldPoint);
                EntityHitTestEventArgs hitTestArgs = new EntityHitTestEventArgs(this.PrimaryMap.Job.Projection, worldPoint, platformLocalPoint);
                foreach (EntityRenderResult record in this.PrimaryMap.EntityRenderResults)
                {
                    // Each record uses the first kind of test it provides, in this order: hit
                    // function, HitTest delegate (NaN means a miss), polygon, bounds. A miss by
                    // the hit function or the polygon falls through to the next kind the record
                    // has; a NaN from the HitTest delegate does not.
                    if (record.HitTestFunction != null &&
                        record.HitTestFunction(platformLocalPoint, record.HitTestData, this.PrimaryMap.Job.Projection, out double unscaledDistance))
                    {
                        matches.Add(record);
                        distances.Add(unscaledDistance);
                    }
                    else if (record.HitTest != null)
                    {
                        double hitTestDistance = record.HitTest(hitTestArgs);
                        if (!double.IsNaN(hitTestDistance))
                        {
                            matches.Add(record);
                            distances.Add(hitTestDistance);
                        }
                    }
                    else if (record.HitTestPolygon != null && IsPointInPolygon(record.HitTestPolygon, platformLocalPoint))
                    {
                        matches.Add(record);
                        // Polygon and rectangle hits are ranked by area, so among overlapping
                        // shapes the smaller one comes first.
                        distances.Add(PolygonUtilities.AreaOfPolygon(record.HitTestPolygon));
                    }
                    else if (record.HitTestBounds != RectangleF.Empty)
                    {
                        if (enlargeRectangles)
                        {
                            // EnsureHitTestSize widens the rectangle only for the containment
                            // test; the ranking still uses the original bounds' area.
                            RectangleF enlargedRectangle = ScaledRendering.EnsureHitTestSize(record.HitTestBounds);
                            if (!enlargedRectangle.Contains(platformLocalPoint))
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (!record.HitTestBounds.Contains(platformLocalPoint))
                            {
                                continue;
                            }
                        }

                        matches.Add(record);
                        distances.Add(record.HitTestBounds.Width * record.HitTestBounds.Height);
                    }
                }

                EntityRenderResult[] matchArray = matches.ToArray();

                // Array.Sort with a key array orders matchArray by ascending value; the sorted key
                // copy is then dropped. Distances and areas share one ordering, so the lowest
                // value wins whichever test produced it.
                Array.Sort(distances.ToArray(), matchArray);

                results.EntityResults.AddRange(matchArray);
            }

            foreach (MapOverlay overlay in this.overlays)
            {
                // VisibleWhenNoTouch overlays take part only while no touch is in progress; other
                // visibility values are skipped.
                if (overlay.Visibility == MapOverlayVisibility.Visible
                    || (overlay.Visibility == MapOverlayVisibility.VisibleWhenNoTouch && !this.TouchInProgress))
                {
                    IEnumerable<object> overlayMatches = overlay.HitTest(projectionPoint, enlargeRectangles);
                    if (overlayMatches != null)
                    {
                        results.OverlayResults.AddRange(overlayMatches);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Needs at least one point. Only indices 1 to Length-2 are scanned for a repeat of the
        /// first point, so a single ring whose last point repeats the first still goes whole to
        /// PointInPolygon. An earlier repeat means several rings in one array: each runs from its
        /// first point to the next repeat of that point, and the point counts as inside if any ring
        /// contains it. For A B C A D E F D, rings A B C A and D E F D are tested in turn.
        /// </summary>
        private static bool IsPointInPolygon(PointF[] points, PointF point)
        {
            //sometimes they're closed by having the first point repeated, sometimes they're not.  A closed polygon breaks PointIsInPolygon
            var first = points[0];
            bool closed = false;
            for (int n = 1; n < points.Length - 1; ++n)
            {
                if (points[n] == first)
                {
                    closed = true;
                    break;
                }
            }

            if (!closed)
            {
                return PolygonUtilities.PointInPolygon(points, point);
            }

            //Handle a polygon with multiple rings.
            List<PointF> temporaryPoints = new List<PointF>();
            PointF currentFirst = first;
            for (int n = 0; n < points.Length; ++n)
            {
                var p = points[n];
                temporaryPoints.Add(p);
                if (temporaryPoints.Count == 1)
                {
                    currentFirst = points[n];
                    continue;
                }

                if (points[n] == currentFirst)
                {
                    if (PolygonUtilities.PointInPolygon(temporaryPoints.ToArray(), point))
                    {
                        return true;
                    }

                    temporaryPoints.Clear();
                    continue;
                }
            }

            // Points left after the last closed ring, such as a final ring without its repeated
            // point, are tested as one more ring.
            if (temporaryPoints.Count > 0)
            {
                if (PolygonUtilities.PointInPolygon(temporaryPoints.ToArray(), point))
                {
                    return true;
                }
            }

            return false;
        }

        public IEnumerable<MapOverlay> Overlays
        {
            get { return this.overlays; }
        }

        public void AddOverlay(MapOverlay overlay)
        {
            // Map is set before OnAddedToMap runs, and the list is re-sorted by Layer. Nothing
            // checks whether the overlay is already in the list.
            this.overlays.Add(overlay);
            overlay.Map = this;
            overlay.OnAddedToMap();

            this.OverlaysChanged();
        }

        public void RemoveOverlay(MapOverlay overlay)
        {
            // Overlays not in the list are ignored. OnRemovedFromMap runs while Map still points
            // at this view; Map is cleared afterwards.
            if (this.overlays.Contains(overlay))
            {
                this.overlays.Remove(overlay);
                overlay.OnRemovedFromMap();
                overlay.Map = null;

                this.OverlaysChanged();
            }
        }

        internal void OverlaysChanged()
        {
            // Sorted by ascending Layer. Drawing walks the list forward, so higher layers paint
            // later and sit on top. Hot-element and gesture searches walk it backwards, so the
            // topmost overlay wins. List.Sort is not stable, so overlays sharing a Layer may
            // change order.
            this.overlays.Sort((s1, s2) => s1.Layer.CompareTo(s2.Layer));
            this.Invalidate();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object HotElement
        {
            get { return this.hotElement; }
            set
            {
                // A change calls Refresh, a synchronous repaint, so hover highlighting follows the
                // mouse at once.
                if (value != this.hotElement)
                {
                    var oldElement = this.hotElement;
                    this.hotElement = value;

                    if (this.hotElement != oldElement)
                    {
                        this.Refresh();
                    }
                }
            }
        }

        public MapRenderResult PrimaryMap
        {
            get { return this.primaryMap; }
        }

        public MercatorProjection Projection
        {
            get { return this.projection; }
        }

        public void ZoomTo(SphereRegion region, double borderMiles)
        {
            this.ZoomTo(region, borderMiles, double.NaN);
        }

        public void ZoomTo(SphereRegion region, double borderMiles, double maximumPixelsPerMile)
        {
            // Builds a projection that fits the region plus borderMiles at the current client
            // size, then copies only its centre and PixelsPerMile, so rotation is kept. A
            // maximumPixelsPerMile of NaN means no cap; otherwise a small region can zoom in no
            // further than the cap.
            MercatorProjection projection = MercatorProjection.CreateProjectionFor(region, borderMiles, new SizeF(this.ClientRectangle.Size.Width, this.ClientRectangle.Size.Height), ScaledRendering.DotsPerInch);
            if (!double.IsNaN(maximumPixelsPerMile))
            {
                projection.PixelsPerMile = Math.Min(projection.PixelsPerMile, maximumPixelsPerMile);
            }

            this.Projection.CentrePoint = projection.CentrePoint;
            this.Projection.PixelsPerMile = projection.PixelsPerMile;
            this.OnZoomChanged();
        }

        /// <summary>
        /// A new array on each call, so a caller that changes it affects no one else.
        /// </summary>
        public static double[] FixedZoomSizes { get { return new double[] { 0.15, 0.59, 1.11, 3, 5.61, 9.03, 14.55, 25.78, 45.67, 100, 350, 750 }; } }

        protected virtual void OnZoomChanged()
        {

        }

        public void ZoomInSmooth()
        {
            // A smaller Scale shows less ground, so dividing by 1.1 zooms in: 50,000 becomes about
            // 45,455. These steps are not clamped to MinScale or MaxScale.
            this.Projection.Scale /= 1.1;
            this.OnZoomChanged();
        }

        public void ZoomOutSmooth()
        {
            this.Projection.Scale *= 1.1;
            this.OnZoomChanged();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Without this, arrow keys would be taken for focus navigation and never reach
            // OnKeyDown.
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;
            }

            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Starting from EffectiveProjection makes repeated presses during an animation add up
            // from the target, not from the moving camera.
            var projection = this.EffectiveProjection;

            Garvelix.Mapping.EarthPosition newPosition = Garvelix.Mapping.EarthPosition.Unknown;
            // The step is a physical distance of stepMillimetres from the centre, the same on
            // screen at any zoom or DPI.
            const int stepMillimetres = 40;

            if (e.KeyCode == Keys.Left)
            {
                // The screen point this far left of the client centre becomes the new centre, so
                // the content on the left slides into the middle; the other arrows mirror this.
                newPosition = projection.LocalToWorld(new PointF(projection.ClientBounds.X + projection.ClientBounds.Width / 2 - ScaledRendering.MM(stepMillimetres), projection.ClientBounds.Y + projection.ClientBounds.Height / 2));
            }
            else if (e.KeyCode == Keys.Right)
            {
                newPosition = projection.LocalToWorld(new PointF(projection.ClientBounds.X + projection.ClientBounds.Width / 2 + ScaledRendering.MM(stepMillimetres), projection.ClientBounds.Y + projection.ClientBounds.Height / 2));
            }
            else if (e.KeyCode == Keys.Up)
            {
                newPosition = projection.LocalToWorld(new PointF(projection.ClientBounds.X + projection.ClientBounds.Width / 2, projection.ClientBounds.Y + projection.ClientBounds.Height / 2 - ScaledRendering.MM(stepMillimetres)));
            }
            else if (e.KeyCode == Keys.Down)
            {
                newPosition = projection.LocalToWorld(new PointF(projection.ClientBounds.X + projection.ClientBounds.Width / 2, projection.ClientBounds.Y + projection.ClientBounds.Height / 2 + ScaledRendering.MM(stepMillimetres)));
            }

            // Other keys leave newPosition as EarthPosition.Unknown ahead of this check. Each step
            // animates over 200 ms.
            if (Garvelix.Mapping.EarthPosition.IsValid(newPosition))
            {
                this.AnimateTo(newPosition, 200);
            }

        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            if (e.KeyChar == '+')
            {
                this.ZoomInSmooth();
                return;
            }

            if (e.KeyChar == '-')
            {
                this.ZoomOutSmooth();
                return;
            }
        }

        private void OnZoomTimerTick(object sender, EventArgs e)
        {
            // Disabling first makes the timer fire only once per burst of wheel events. Clearing
            // touch brings back VisibleWhenNoTouch overlays and keys, and InvalidateMap asks for
            // one full render at the final scale.
            this.zoomTimer.IsEnabled = false;
            this.TouchInProgress = false;
            this.InvalidateMap();
        }

        public override ITouchRecipient DetermineGestureRecipient(MapGestureType type, PointF untransformedLocation, PointF startPoint, object data)
        {
            // Overlays are asked from the top of the Layer order down; the first that wants the
            // gesture takes it, and otherwise the view does. UserGesture is raised for every
            // gesture and names the chosen recipient.
            ITouchRecipient recipient = this;
            for (int overlayIndex = this.overlays.Count - 1; overlayIndex >= 0; --overlayIndex)
            {
                if (this.overlays[overlayIndex].WouldLikeGesture(type, startPoint, data))
                {
                    recipient = this.overlays[overlayIndex];
                    break;
                }
            }

            this.OnUserGesture(new MapGestureEventArgs(type, recipient));

            return recipient;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool TouchInProgress
        {
            get { return this.touchInProgress; }
            private set
            {
                if (value != this.touchInProgress)
                {
                    this.touchInProgress = value;
                    this.OnTouchInProgressChanged(EventArgs.Empty);
                }
            }
        }

        public RectangleF UsableArea
        {
            get { return this.Bounds; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A click while a wheel zoom is still settling ends it at once, so touch state is
            // already cleared when the base class handles the press.
            if (this.zoomTimer.IsEnabled)
            {
                this.zoomTimer.IsEnabled = false;
                this.TouchInProgress = false;
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Hover tracking runs only with no button held, so drags don't change the hot element.
            if (e.Button == MouseButtons.None)
            {
                this.GetHotElement(new Point(e.X, e.Y));
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            if (e.Button == MouseButtons.None)
            {
                // Stops any animation, restarts the 200 ms settle timer and marks touch as in
                // progress, so each wheel step only repaints the cached maps.
                this.momentumTimer.Stop();
                this.zoomTimer.IsEnabled = false;
                this.zoomTimer.IsEnabled = true;

                this.TouchInProgress = true;
                this.OnUserGesture(new MapGestureEventArgs(MapGestureType.Pinch, this));

                bool pendingRender = this.pendingRender;
                Garvelix.Mapping.EarthPosition wheelPosition = Garvelix.Mapping.EarthPosition.Unknown;

                // A world point under the cursor is remembered only when the cursor is inside the
                // client area; otherwise the camera is not re-anchored after the scale change.
                if (this.ClientRectangle.Contains(e.Location))
                {
                    wheelPosition = this.Projection.LocalToWorld(e.Location);
                }

                const double step = 0.1;

                // change counts wheel notches. A Delta of 120 with the usual MouseWheelScrollDelta
                // of 120 gives 1, which divides Scale by 1.1 (zoom in). A Delta of -240 gives -2,
                // which multiplies Scale by 1.2. Either result is clamped to the MinScale to
                // MaxScale range.
                double change = (double)e.Delta / SystemInformation.MouseWheelScrollDelta;
                if (change > 0)
                {
                    this.Projection.Scale = Math.Min(Math.Max(this.Projection.Scale / (1 + step * change), this.MinScale), this.MaxScale);
                }
                else
                {
                    this.Projection.Scale = Math.Min(Math.Max((this.Projection.Scale * (1 - step * change)), this.MinScale), this.MaxScale);
                }

                // Re-anchoring: after rescaling, the remembered world point is projected again,
                // and PixelOffset moves by the gap, putting that point back under the cursor.
                if (wheelPosition != Garvelix.Mapping.EarthPosition.Unknown)
                {
                    PointF localPosition = this.Projection.WorldToLocal(wheelPosition);
                    var delta = new SizeF(e.X - localPosition.X, e.Y - localPosition.Y);
                    this.Projection.PixelOffset += delta;
                }

                this.pendingRender = pendingRender;
                this.OnUserZoomed(EventArgs.Empty);
            }
        }

        public override void TouchPanStarted(PointF startPoint)
        {
            // A new pan stops any momentum animation and starts a fresh MapPanGesture, which does
            // the camera arithmetic for the whole pan.
            this.momentumTimer.Stop();

            this.panGesture = new MapPanGesture(this);
            this.panGesture.TouchPanStarted(startPoint);
            this.TouchInProgress = true;
        }

        public override void TouchPanMoved(PointF untransformedCurrentPoint, PointF currentPoint, PointF translation, int numberOfTouches)
        {
            if (this.panGesture == null)
            {
                return;
            }

            // pendingRender is kept across the gesture's camera updates, so a pan move never
            // queues a render by itself.
            bool pendingRender = this.pendingRender;
            this.panGesture.TouchPanMoved(untransformedCurrentPoint, currentPoint, translation, numberOfTouches);
            this.pendingRender = pendingRender;
            this.OnUserPanned(EventArgs.Empty);
        }

        public override void TouchPanStopped(PointF finalPoint, PointF delta, PointF velocity, int numberOfTouches)
        {
            if (this.panGesture != null)
            {
                this.panGesture.TouchPanStopped(finalPoint, delta, velocity, numberOfTouches, out bool animating);
                this.panGesture = null;

                // When the gesture ends with a momentum animation, touch stays on here and is
                // cleared when the animation finishes.
                if (!animating)
                {
                    this.TouchInProgress = false;
                }
            }
        }

        public override void TouchTap(PointF point)
        {
            this.OnTapOnMapBackground(EventArgs.Empty);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving the control clears the hover highlight.
            base.OnMouseLeave(e);
            this.HotElement = null;
        }

        /// <summary>
        /// Topmost overlay first; the first non-null element wins, and HotElement repaints only
        /// when the value changes.
        /// </summary>
        private void GetHotElement(Point location)
        {
            //Search all the overlays
            for (int overlayIndex = this.overlays.Count - 1; overlayIndex >= 0; --overlayIndex)
            {
                var element = this.overlays[overlayIndex].GetHotElementAt(location);
                if (element != null)
                {
                    this.HotElement = element;
                    return;
                }
            }

            this.HotElement = null;
        }

        private void UpdateClientBounds()
        {
            // Ignores sizes under one pixel and unchanged sizes. While animating, the start and
            // finish projections get the new bounds too, so interpolated frames match the resized
            // control.
            if (this.Width >= 1 && this.Height >= 1)
            {
                if (this.ClientRectangle.Width != this.projection.ClientBounds.Width || this.ClientRectangle.Height != this.projection.ClientBounds.Height)
                {
                    if (this.IsAnimating)
                    {
                        this.startProjection.ClientBounds = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
                        this.finishProjection.ClientBounds = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
                    }

                    this.projection.ClientBounds = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
                }
            }
        }

        protected override void OnResize()
        {
            base.OnResize();

            // Bounds are updated before LayoutSubviews runs.
            this.UpdateClientBounds();
            this.LayoutSubviews();
        }

        private void RenderOverlays(DrawingContext context, FontCache mapFonts, object state)
        {
            // Two passes over the Layer-ordered list share one OverlayRenderEventArgs: bodies
            // first, then keys, so every key sits above every overlay body. VisibleWhenNoTouch
            // bodies and all keys are left out while a touch or animation runs; other visibility
            // values are never drawn.
            var overlayArgs = new OverlayRenderEventArgs(context, this.Projection, this.overlaysRenderingEnvironment, mapFonts, false, state);
            foreach (MapOverlay overlay in this.overlays)
            {
                if (overlay.Visibility == MapOverlayVisibility.Visible)
                {
                    overlay.Draw(overlayArgs, context, mapFonts, false);
                }
                else if (overlay.Visibility == MapOverlayVisibility.VisibleWhenNoTouch)
                {
                    if (!TouchInProgress && !IsAnimating)
                    {
                        overlay.Draw(overlayArgs, context, mapFonts, false);
                    }
                }
            }

            foreach (MapOverlay overlay in this.overlays)
            {
                if (overlay.Visibility == MapOverlayVisibility.Visible
                    || overlay.Visibility == MapOverlayVisibility.VisibleWhenNoTouch)
                {
                    if (!TouchInProgress && !IsAnimating)
                    {
                        overlay.DrawKey(overlayArgs, mapFonts);
                    }
                }
            }
        }

        protected override void Draw(DrawingContext context)
        {
            base.Draw(context);

            // Bounds are synchronised first so the projection matches the current client size
            // before PaintCore uses it.
            this.UpdateClientBounds();

            this.PaintCore(context);
        }

        private void PaintCore(DrawingContext context)
        {
            if (this.ClientRectangle.Width < 1 || this.ClientRectangle.Height < 1)
            {
                return;
            }

            // Paints the background, then the map bitmaps, raises BeforeOverlayRender, then draws
            // the overlays. A handler may supply MapFonts and State; without fonts, a default
            // FontCache is made. Whatever FontCache ends up in args is disposed after drawing,
            // including one a handler supplied.
            context.Graphics.Clear(this.BackColor);
            this.RenderMapsAsynchronous(context);
            var args = new BeforeOverlayRenderEventArgs();
            this.OnBeforeOverlayRender(args);

            if (args.MapFonts == null)
            {
                args.MapFonts = new FontCache(FontCache.DefaultFontSize);
            }

            this.RenderOverlays(context, args.MapFonts, args.State);
            args.MapFonts.Dispose();
        }

        private void RenderMapsAsynchronous(DrawingContext context)
        {
            // Paints up to three bitmaps bottom to top (render-ahead, preview, primary), each
            // placed by RenderMapResult for the current camera, then starts a render if one is
            // pending.
            if (this.renderAheadMap != null)
            {
                // The render-ahead map is shown only when the primary may leave gaps: during touch
                // or animation, or when the primary no longer matches the camera. It is skipped
                // when the primary already covers the whole current view at the same rotation, and
                // during an animation also when its own rotation differs from the camera's.
                if (this.TouchInProgress || this.IsAnimating || (this.primaryMap != null && IsMapRedrawNeeded(this.Projection, this.primaryMap.Job.Projection)))
                {
                    bool isTooBig = this.primaryMap != null
                        && this.primaryMap.Job.Projection.Rotation == this.Projection.Rotation
                        && this.primaryMap.Job.Projection.ClippingRegion.Contains(this.Projection.ClippingRegion);

                    if (this.IsAnimating)
                    {
                        if (this.renderAheadMap.Job.Projection.Rotation != this.Projection.Rotation)
                        {
                            isTooBig = true;
                        }
                    }

                    if (!isTooBig)
                    {
                        context.Save();

                        this.RenderMapResult(context, this.renderAheadMap);

                        context.Restore();
                    }
                }
            }

            if (this.previewMap != null)
            {
                // The preview fills in while there is no primary or the primary is out of date.
                if (this.primaryMap == null || IsMapRedrawNeeded(this.Projection, this.primaryMap.Job.Projection))
                {
                    this.RenderMapResult(context, this.previewMap);
                }
            }

            if (this.primaryMap != null)
            {
                this.RenderMapResult(context, this.primaryMap);
            }

            // The flag is cleared before the job starts, so a camera change during the job sets it
            // again and the next paint requests another render. While animating, the job targets
            // the destination projection.
            if (this.pendingRender)
            {
                Size pixelSize = new Size((int)Math.Ceiling(this.EffectiveProjection.ClientBounds.Width), (int)Math.Ceiling(this.EffectiveProjection.ClientBounds.Height));

                this.pendingRender = false;
                this.StartAsyncRender(context.Graphics, this.EffectiveProjection, pixelSize, MapRenderJobFlags.None);
            }
        }

        private void StartAsyncRender(System.Drawing.Graphics graphics, MercatorProjection projection, Size pixelSize, MapRenderJobFlags flags)
        {
            // Allocates an off-screen buffer compatible with the target Graphics, sized to the
            // projection's bounds rounded up, for the job to draw into. The job gets a Clone of
            // the projection, not the live instance.
            BufferedGraphics eventualGraphics = BufferedGraphicsManager.Current.Allocate(graphics, new Rectangle(0, 0, (int)Math.Ceiling(projection.ClientBounds.Width), (int)Math.Ceiling((projection.ClientBounds.Height))));
            eventualGraphics.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            var job = new WindowsMapRenderJob(projection.Clone(), flags, pixelSize, eventualGraphics);
            this.renderer.RenderAsync(job);
        }

        protected virtual void OnRenderAhead(MapRenderAheadEventArgs e)
        {
            if (this.RenderAhead != null)
            {
                this.RenderAhead(this, e);
            }
        }

        private void RenderMapResult(DrawingContext context, MapRenderResult result)
        {
            // Maps three corners of the result's client bounds through world coordinates into the
            // current camera's platform pixels. EnterCoordinateGroup and LeaveCoordinateGroup stay
            // paired around these conversions.
            MercatorProjection resultProjection = (MercatorProjection)result.Job.Projection;

            this.Projection.EnterCoordinateGroup(this.Projection.CentrePoint, forceBoundsLeftOfZero: false);

            PointF topLeft = this.Projection.WorldToLocalPlatform(resultProjection.LocalToWorldWithoutWrapping(new PointF(result.Job.Projection.ClientBounds.X, result.Job.Projection.ClientBounds.Y)));
            PointF topRight = this.Projection.WorldToLocalPlatform(resultProjection.LocalToWorldWithoutWrapping(new PointF(result.Job.Projection.ClientBounds.Right, result.Job.Projection.ClientBounds.Y)));
            PointF bottomLeft = this.Projection.WorldToLocalPlatform(resultProjection.LocalToWorldWithoutWrapping(new PointF(result.Job.Projection.ClientBounds.X, result.Job.Projection.ClientBounds.Bottom)));

            this.Projection.LeaveCoordinateGroup();

            // When the mapped top edge is level, the left edge upright and the image not flipped,
            // a rectangular copy is enough. BitBlt is used when the width equals both the job's
            // client width and bitmap width and the height matches; otherwise StretchBlt. An 800
            // by 600 map after a pure pan is copied 1:1; after zooming in it maps to a larger box
            // and is stretched. Any rotation difference falls through to PlgBlt, which draws the
            // bitmap as a parallelogram through the three corners.
            if (Math.Round(topLeft.Y) == Math.Round(topRight.Y) && Math.Round(topLeft.X) == Math.Round(bottomLeft.X) && topRight.X > topLeft.X)
            {
                if (Math.Round(topRight.X - topLeft.X) == result.Job.Projection.ClientBounds.Width && Math.Round(topRight.X - topLeft.X) == result.Job.PixelSize.Width && Math.Round(bottomLeft.Y - topLeft.Y) == result.Job.PixelSize.Height)
                {
                    Win32.FastBitBlt(context.Graphics, result.Layer.Handle, (int)topLeft.X, (int)topLeft.Y, result.Job.PixelSize.Width, result.Job.PixelSize.Height);
                }
                else
                {
                    Win32.FastStretchBlt(context.Graphics, result.Layer.Handle, (int)topLeft.X, (int)topLeft.Y, (int)(topRight.X - topLeft.X), (int)(bottomLeft.Y - topLeft.Y), result.Job.PixelSize.Width, result.Job.PixelSize.Height);
                }
                return;
            }

            Win32.FastPlgBlt(context.Graphics, result.Layer.Handle, Point.Round(topLeft), Point.Round(topRight), Point.Round(bottomLeft), 0, 0, result.Job.PixelSize.Width, result.Job.PixelSize.Height);
        }

        private bool IsMapRedrawNeeded(PortableProjection currentProjection, PortableProjection availableMap)
        {
            // Any rotation or scale difference needs a redraw. Otherwise the available map's
            // rectangle is moved to where its top-left corner now falls, and it must still cover
            // the whole current client rectangle. After a 10 px pan it is 10 px short on one side,
            // so a redraw is needed.
            if (availableMap.Rotation != currentProjection.Rotation)
            {
                return true;
            }

            if (availableMap.Scale != currentProjection.Scale)
            {
                return true;
            }

            Rectangle rectangle = Rectangle.Round(availableMap.GetClientBoundsInPlatformCoordinates());
            PointF point = currentProjection.WorldToLocalPlatform(availableMap.LocalToWorldPlatform(new PointF(rectangle.X, rectangle.Y)));
            rectangle.Offset((int)Math.Round(point.X), (int)Math.Round(point.Y));

            Rectangle clientBounds = Rectangle.Round(currentProjection.GetClientBoundsInPlatformCoordinates());

            return !rectangle.Contains(clientBounds);
        }

        public void SetBackgroundColor(Color color)
        {
            this.BackColor = color;
        }
    }
}
