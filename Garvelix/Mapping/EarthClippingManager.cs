using System;
using System.Collections.Generic;
using System.Threading;

using Garvelix.Mapping.Managers;

namespace Garvelix.Mapping {
	/// <summary>
	/// Caches the map entities lying within a requested region.
	/// </summary>
	public class EarthClippingManager : IDisposable {
		/// <summary>
		/// Only read after construction; also used to unhook the event in Dispose.
		/// </summary>
		private MapDataManager mapData;
		/// <summary>
		/// Guards the cache reference and its version. Building a new list happens outside the lock,
		/// so a list begun before a change of the map data is not stored.
		/// </summary>
		private ReaderWriterLockSlim sync = new ReaderWriterLockSlim();
		private CachedMapEntities cache;
		private int cacheVersion;

		/// <summary>
		/// Fires when one or more of the map entities underlying the manager change.
		/// </summary>
		public event EventHandler MappedEntitiesChanged;

		/// <summary>
		/// The last size of the cache
		/// </summary>
		private int lastCacheSize = 1024;

		/// <summary>
		/// Initializes a new instance of the <see cref="EarthClippingManager"/> class.
		/// </summary>
		/// <param name="mapData">The data.</param>
		public EarthClippingManager(MapDataManager mapData) {
			// Holding the manager keeps this instance subscribed until Dispose is called.
			this.mapData = mapData;

			// register for notifications of data changes
			mapData.MappedEntitiesChanged += OnMappedEntitiesChanged;
		}

		/// <summary>
		/// Stops listening for changes to the map data.
		/// </summary>
		public void Dispose() {
			// deregister from notifications of data changes
			mapData.MappedEntitiesChanged -= OnMappedEntitiesChanged;
			sync.Dispose();
		}

		/// <summary>
		/// Called when the map data manager's mapped entities are changed.
		/// </summary>
		private void OnMappedEntitiesChanged(object sender, EventArgs e) {
			// invalidate cached entities
			sync.EnterWriteLock();
			// Clearing the cache makes the next GetEntities rebuild it from the changed data.
			try { cache = null; cacheVersion++; } finally { sync.ExitWriteLock(); }
			// The event is raised after the lock is released, so handlers can call GetEntities
			// without deadlocking.
			OnMappedEntitiedChanged(e);
		}

		/// <summary>
		/// Returns all entities that are (possibly partially) within the specified region.
		/// </summary>
		/// <param name="clippingRegion">The region around which to return results.</param>
		/// <param name="scale">The view to return data for.</param>
		/// <param name="smallestDetailSizePixels">The smallest detail, in pixels, to return an item for.</param>
		/// <param name="smallestDetailSizeNm">The smallest detail, in nautical miles, to return an item for.</param>
		/// <returns>The entities that were not culled.</returns>
		public IEnumerable<Entity> GetEntities(SphereRegion clippingRegion, double scale, float smallestDetailSizePixels, float smallestDetailSizeNm) {
			// first go see if we already have the entities cached
			int version;
			sync.EnterReadLock();
			try {
				// A hit needs the cached region to cover the request, the scale to differ by less
				// than 1.0 and the same smallest detail sizes.
				if (cache != null && cache.Region.Contains(clippingRegion) && Math.Abs(cache.Scale - scale) < 1.0
					&& cache.SmallestDetailSizePixels == smallestDetailSizePixels && cache.SmallestDetailSizeNm == smallestDetailSizeNm) {
					return cache.Entities;
				}
				version = cacheVersion;
			} finally {
				sync.ExitReadLock();
			}

			// enlarge the region so as to select 3x as much as actually requested
			var enlargedRegion = new SphereRegion();
			// Moves the start one span west; with the tripled span, this gives a margin of one
			// span on each side. E.g. a request starting at 10 with span 20 becomes start -10 with
			// span 60.
			enlargedRegion.LongitudeStart = BearingUtilities.Normalize180(clippingRegion.LongitudeStart - clippingRegion.LongitudeSpan);
			// Capped at 360, which the arc tests treat as the whole globe.
			enlargedRegion.LongitudeSpan = Math.Min(clippingRegion.LongitudeSpan * 3, 360);
			// Adds one region height north and one south, clamped at the poles.
			enlargedRegion.FurthestNorth = Math.Min(clippingRegion.FurthestNorth + (clippingRegion.FurthestNorth - clippingRegion.FurthestSouth), 90.0);
			enlargedRegion.FurthestSouth = Math.Max(clippingRegion.FurthestSouth - (clippingRegion.FurthestNorth - clippingRegion.FurthestSouth), -90.0);

			// loop the entities, culling unnecessary ones
			var allEntities = new List<Entity>(lastCacheSize);

			// Every mapped entity is checked on a cache miss, so the cost grows with the size of
			// the whole data set.
			foreach (Entity data in mapData.MappedEntities) {
				if (data == null) {
					// A null entry stops the whole query rather than being skipped.
					throw new ArgumentNullException("Unexpected null entity in GetEntities!");
				} else if (data.ShouldCull(enlargedRegion, scale, smallestDetailSizePixels, smallestDetailSizeNm) == false) {
					allEntities.Add(data);
				}
			}

			// store last size of the list for later optimization
			lastCacheSize = allEntities.Capacity;

			// cache the entities for future reference
			CachedMapEntities mapEntities = new CachedMapEntities(enlargedRegion, scale, smallestDetailSizePixels, smallestDetailSizeNm, allEntities);
			// The cache is replaced under the write lock, unless the map data changed meanwhile;
			// the list is also returned to the caller and shared with later cache hits.
			sync.EnterWriteLock();
			try {
				if (cacheVersion == version) cache = mapEntities;
			} finally {
				sync.ExitWriteLock();
			}

			// all done
			return mapEntities.Entities;
		}

		/// <summary>
		/// Raises the MappedEntitiesChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnMappedEntitiedChanged(EventArgs e) {
			// The null check guards against raising the event when nothing has subscribed.
			if (MappedEntitiesChanged != null) {
				MappedEntitiesChanged(this, e);
			}
		}
	}
}
