// Stands in for the PelroZo map rendering engine that MapView drives (MapRenderer,
// MapRendererAsynchronous, MapRenderJob, WindowsMapRenderJob, MapRenderResult, the render event
// args, GdiBitmap, GdiBitmapFactory, TerrainTileEntry). It is not the real chart renderer: for each
// job it draws into a bitmap of the job's size by raising BeforeRender, then, for each entity of
// the MapDataManager not culled for the projection's clipping region, ShouldCullEntity and
// RenderEntity; airspace is drawn through the project's AirspaceRendering, and other entities, when
// no RenderEntity handler draws them, as plain outlines or dots. AfterRender comes last, and the
// result, with a hit-test record for each entity, is handed to MapView. Jobs are rendered at once
// on the calling (UI) thread, so the handlers may read the forms; completion is still reported
// through AsyncRenderCompleted, which MapView marshals as it would from a worker thread.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Garvelix.Aviation;
using Garvelix.Mapping;
using Garvelix.Mapping.Managers;
using Garvelix.PelroZo.Drawing;

namespace Garvelix.PelroZo.Mapping
{
	internal class MapRenderer
	{
		public MapDataManager MapData { get; set; }

		public event EventHandler<BeforeRenderEventArgs> BeforeRender;
		public event EventHandler<AfterRenderEventArgs> AfterRender;
		public event EventHandler<RenderEntityEventArgs> RenderEntity;
		public event EventHandler<EntityCullEventArgs> ShouldCullEntity;

		/// <summary>
		/// Renders one job into a new bitmap of the job's pixel size.
		/// </summary>
		public MapRenderResult Render(MapRenderJob job)
		{
			PortableProjection projection = job.Projection;
			Bitmap bitmap = new Bitmap(Math.Max(1, job.PixelSize.Width), Math.Max(1, job.PixelSize.Height), PixelFormat.Format32bppArgb);
			List<EntityRenderResult> results = new List<EntityRenderResult>();
			bool printing = (job.Flags & MapRenderJobFlags.Printing) == MapRenderJobFlags.Printing;

			using(Graphics graphics = Graphics.FromImage(bitmap))
			using(DrawingContext context = new DrawingContext(graphics))
			using(FontCache fonts = new FontCache(FontCache.DefaultFontSize))
			{
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				graphics.Clear(ChartRenderer.Current.SeaColor);
				MapRenderingEnvironment environment = new MapRenderingEnvironment();
				LabelContext labels = new LabelContext();

				BeforeRenderEventArgs before = new BeforeRenderEventArgs(job, projection, context);
				this.BeforeRender?.Invoke(this, before);

				// Airspace needs a session; a handler's own session is used when it gave one.
				PelroZoRenderSession session = before.State as PelroZoRenderSession
					?? new PelroZoRenderSession(new MappingOptions(), new NotamMappingOptions(), ChartRenderer.Current);

				foreach(Entity entity in this.GetEntities(projection))
				{
					EntityCullEventArgs cull = new EntityCullEventArgs(entity, projection);
					this.ShouldCullEntity?.Invoke(this, cull);
					if(cull.Cull)
					{
						continue;
					}

					RenderEntityEventArgs args = new RenderEntityEventArgs(job, entity, projection, context, environment, fonts, labels, before.State, printing, results);
					if(entity is AirspaceEntity airspace)
					{
						if(session.MappingOptions.CurrentMappingOptions.AirspacePassesApplicabilityControls(airspace))
						{
							AirspaceRendering.RenderAirspace(args, airspace, airspace.Geometry, session, 1f, (AirspaceFillRule)(-1), null);
						}
						continue;
					}

					int resultCount = results.Count;
					if(this.RenderEntity != null)
					{
						this.RenderEntity(this, args);
					}
					else
					{
						DrawPlainEntity(args);
					}

					// A record is left for every entity drawn, unless the handler left its own.
					if(results.Count == resultCount)
					{
						EntityRenderResult record = CreatePlainHitTestRecord(entity, projection);
						if(record != null)
						{
							results.Add(record);
						}
					}
				}

				if(session.AirspaceBlocks.Count != 0)
				{
					RenderEntityEventArgs aggregate = new RenderEntityEventArgs(job, null, projection, context, environment, fonts, labels, before.State, printing, results);
					AirspaceRendering.RenderAllAggregateAirspace(aggregate, session.ChartRenderer, session.AirspaceBlocks, session.MappingOptions.WeekendView);
				}

				labels.DrawLabels(context, fonts);

				this.AfterRender?.Invoke(this, new AfterRenderEventArgs(job, projection, context));
			}

			MapRenderResult result = new MapRenderResult(job, new GdiBitmap(bitmap));
			result.EntityRenderResults = results;
			result.IsComplete = true;
			return result;
		}

		/// <summary>
		/// The mapped entities, lowest map layer first, that are not culled for the view; one
		/// pixel is the smallest detail kept.
		/// </summary>
		private List<Entity> GetEntities(PortableProjection projection)
		{
			List<Entity> entities = new List<Entity>();
			if(this.MapData == null)
			{
				return entities;
			}

			SphereRegion region = projection.ClippingRegion;
			float pixelMiles = (float)(1 / projection.RoughPixelsPerNauticalMile);
			foreach(Entity entity in this.MapData.MappedEntities)
			{
				if(!entity.ShouldCull(region, projection.Scale, 1, pixelMiles))
				{
					entities.Add(entity);
				}
			}

			return entities;
		}

		/// <summary>
		/// Areas and lines are outlined in dark grey, and anything else is a dot at its position.
		/// </summary>
		private static void DrawPlainEntity(RenderEntityEventArgs e)
		{
			PelroZoPen pen = new PelroZoPen(Color.DimGray, 1.5f);
			if(e.Entity is GeometryEntity geometryEntity && geometryEntity.Geometry is MultiplePointsGeometry geometry && geometry.GetPointsUnfiltered().Length > 1)
			{
				PlainShapes.DrawGeometry(e.Context, e.RenderingEnvironment, e.Projection, geometry, null, pen);
				return;
			}

			Geometry position = Entity.GetGeometry(e.Entity);
			if(position == null)
			{
				return;
			}

			PointF point = e.Projection.WorldToLocalPlatform(position.GetPosition());
			e.Context.DrawEllipse(new RectangleF(point.X - 3, point.Y - 3, 6, 6), new PelroZoSolidBrush(Color.DimGray), null);
		}

		/// <summary>
		/// Areas hit inside, lines within the hit-test size of the line, and points within a
		/// hit-test sized square round them.
		/// </summary>
		private static EntityRenderResult CreatePlainHitTestRecord(Entity entity, PortableProjection projection)
		{
			Geometry geometry = Entity.GetGeometry(entity);
			if(geometry is AreaGeometry area)
			{
				return EntityRenderResult.CreateHitTestAreaGeometry(entity, area);
			}

			if(geometry is MultiplePointsGeometry line)
			{
				EntityRenderResult record = new EntityRenderResult(entity);
				record.HitTestData = MapDrawingUtilities.ProjectPositions(null, projection, line).ToArray();
				record.HitTestFunction = HitTestPolyline;
				return record;
			}

			if(geometry == null)
			{
				return null;
			}

			PointF point = projection.WorldToLocalPlatform(geometry.GetPosition());
			EntityRenderResult spot = new EntityRenderResult(entity);
			spot.HitTestBounds = ScaledRendering.EnsureHitTestSize(new RectangleF(point.X, point.Y, 0, 0));
			return spot;
		}

		private static bool HitTestPolyline(PointF point, object hitTestData, PortableProjection projection, out double distance)
		{
			distance = PolygonUtilities.DistanceToPolyline(point, (PointF[])hitTestData);
			return distance <= ScaledRendering.HitTestSize / 2.0;
		}
	}

	internal class MapRendererAsynchronous : MapRenderer, IDisposable
	{
		private bool disposed;

		public MapRendererAsynchronous(MapDataManager mapData)
		{
			this.MapData = mapData;
		}

		public event EventHandler<AsyncRenderCompletedEventArgs> AsyncRenderCompleted;

		/// <summary>
		/// Never raised: every job is rendered in full at once.
		/// </summary>
		public event EventHandler<PreviewRenderEventArgs> PreviewRender;

		public bool Asynchronous
		{
			get { return true; }
		}

		public bool Busy
		{
			get { return false; }
		}

		public void RenderAsync(WindowsMapRenderJob job)
		{
			try
			{
				if(this.disposed)
				{
					return;
				}

				MapRenderResult result = this.Render(job);
				this.AsyncRenderCompleted?.Invoke(this, new AsyncRenderCompletedEventArgs(result));
			}
			finally
			{
				// The job's buffer is not drawn into: the result has a bitmap of its own.
				job.Target.Dispose();
			}
		}

		public void Dispose()
		{
			this.disposed = true;
		}
	}

	internal class MapRenderJob
	{
		public MapRenderJob(PortableProjection projection, MapRenderJobFlags flags, Size pixelSize)
		{
			this.Projection = projection;
			this.Flags = flags;
			this.PixelSize = pixelSize;
		}

		public PortableProjection Projection { get; private set; }

		public MapRenderJobFlags Flags { get; private set; }

		public Size PixelSize { get; private set; }

		public bool IsRenderAhead
		{
			get { return (this.Flags & MapRenderJobFlags.RenderAhead) == MapRenderJobFlags.RenderAhead; }
		}
	}

	internal class WindowsMapRenderJob : MapRenderJob
	{
		public WindowsMapRenderJob(MercatorProjection projection, MapRenderJobFlags flags, Size pixelSize, BufferedGraphics target)
			: base(projection, flags, pixelSize)
		{
			this.Target = target;
		}

		public BufferedGraphics Target { get; private set; }
	}

	internal class MapRenderResult
	{
		public MapRenderResult(MapRenderJob job, GdiBitmap layer)
		{
			this.Job = job;
			this.Layer = layer;
			this.EntityRenderResults = new EntityRenderResult[0];
		}

		public MapRenderJob Job { get; private set; }

		public GdiBitmap Layer { get; private set; }

		public bool IsComplete { get; set; }

		public IEnumerable<EntityRenderResult> EntityRenderResults { get; set; }
	}

	internal class AsyncRenderCompletedEventArgs : EventArgs
	{
		public AsyncRenderCompletedEventArgs(MapRenderResult result)
		{
			this.Result = result;
		}

		public MapRenderResult Result { get; private set; }
	}

	internal class PreviewRenderEventArgs : EventArgs
	{
		public PreviewRenderEventArgs(MapRenderJob job, BufferedGraphics context)
		{
			this.Job = job;
			this.Context = context;
		}

		public MapRenderJob Job { get; private set; }

		public BufferedGraphics Context { get; private set; }

		public PortableProjection Projection
		{
			get { return this.Job.Projection; }
		}
	}

	internal class MapRenderAheadEventArgs : EventArgs
	{
		public MapRenderAheadEventArgs(MercatorProjection current)
		{
			this.Current = current;
			this.PixelSize = Size.Ceiling(current.ClientBounds.Size);
		}

		public MercatorProjection Current { get; private set; }

		/// <summary>
		/// Set by a handler that wants a view rendered ahead; null declines.
		/// </summary>
		public MercatorProjection AheadProjection { get; set; }

		public Size PixelSize { get; set; }
	}

	internal class BeforeRenderEventArgs : EventArgs
	{
		public BeforeRenderEventArgs(MapRenderJob job, PortableProjection projection, DrawingContext context)
		{
			this.Job = job;
			this.Projection = projection;
			this.Context = context;
		}

		public MapRenderJob Job { get; private set; }

		public PortableProjection Projection { get; private set; }

		public DrawingContext Context { get; private set; }

		/// <summary>
		/// Handed on to every RenderEntity of the same job.
		/// </summary>
		public object State { get; set; }
	}

	internal class AfterRenderEventArgs : EventArgs
	{
		public AfterRenderEventArgs(MapRenderJob job, PortableProjection projection, DrawingContext context)
		{
			this.Job = job;
			this.Projection = projection;
			this.Context = context;
		}

		public MapRenderJob Job { get; private set; }

		public PortableProjection Projection { get; private set; }

		public DrawingContext Context { get; private set; }
	}

	internal class EntityCullEventArgs : EventArgs
	{
		public EntityCullEventArgs(Entity entity, PortableProjection projection)
		{
			this.Entity = entity;
			this.Projection = projection;
		}

		public Entity Entity { get; private set; }

		public PortableProjection Projection { get; private set; }

		/// <summary>
		/// Set by a handler to leave the entity out of this render.
		/// </summary>
		public bool Cull { get; set; }
	}

	internal class RenderEntityEventArgs : EventArgs
	{
		private readonly List<EntityRenderResult> results;

		public RenderEntityEventArgs(MapRenderJob job, Entity entity, PortableProjection projection, DrawingContext context, MapRenderingEnvironment renderingEnvironment,
			FontCache fonts, LabelContext labelContext, object state, bool printing, List<EntityRenderResult> results)
		{
			this.Job = job;
			this.Entity = entity;
			this.Projection = projection;
			this.Context = context;
			this.RenderingEnvironment = renderingEnvironment;
			this.Fonts = fonts;
			this.LabelContext = labelContext;
			this.State = state;
			this.Printing = printing;
			this.results = results;
		}

		public MapRenderJob Job { get; private set; }

		public Entity Entity { get; private set; }

		public PortableProjection Projection { get; private set; }

		public DrawingContext Context { get; private set; }

		public MapRenderingEnvironment RenderingEnvironment { get; private set; }

		public FontCache Fonts { get; private set; }

		public LabelContext LabelContext { get; private set; }

		public object State { get; private set; }

		public bool Printing { get; private set; }

		public void AddResult(EntityRenderResult result)
		{
			this.results.Add(result);
		}
	}

	/// <summary>
	/// A rendered map layer. The real one wraps a GDI bitmap handle for the Win32 blits; here the
	/// handle is the bitmap itself, which the Win32 stand-in draws.
	/// </summary>
	internal class GdiBitmap
	{
		public GdiBitmap(Bitmap bitmap)
		{
			this.Handle = bitmap;
		}

		public Bitmap Handle { get; private set; }

		public void DisposeOrReturnToCache()
		{
			this.Handle.Dispose();
		}
	}

	internal class GdiBitmapFactory
	{
		public static readonly GdiBitmapFactory Instance = new GdiBitmapFactory();

		/// <summary>
		/// Copies the buffer's contents into a new bitmap of the given size.
		/// </summary>
		public GdiBitmap GetBitmapFromBufferedGraphics(BufferedGraphics buffer, Size size)
		{
			Bitmap bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height), PixelFormat.Format32bppArgb);
			using(Graphics graphics = Graphics.FromImage(bitmap))
			{
				buffer.Render(graphics);
			}

			return new GdiBitmap(bitmap);
		}
	}

	/// <summary>
	/// A terrain tile of the real renderer; this renderer draws no terrain tiles.
	/// </summary>
	internal class TerrainTileEntry
	{
	}
}
