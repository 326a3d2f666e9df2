/*
 * Keeps the entities of each added package list sorted by map layer so they can be read back in
 * layer order, with a reader/writer lock guarding the buckets and the wrapper table. A list is
 * wrapped, its per-layer slices go into the matching buckets, and the wrapper is stored under that
 * list so RemoveEntitiesCore can take the same slices out again. The Core methods change data
 * without raising MappedEntitiesChanged, while the WithEvent methods raise it after the lock has
 * been released. RaiseMappedEntitiesChanged lets a caller raise one event after several Core
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Threading;
namespace Garvelix.Mapping.Managers
{
    /// <summary>
    /// Sorts mapped entities into 160 layer buckets; MappedEntities yields them from layer 0
    /// upward, so higher layers come later.
    /// </summary>
    public class MapDataManager
    {
        MapLayerEntityBucket[] mappedEntityBuckets;
        /// <summary>
        /// Keyed by the package list instance, so the same list must be passed to
        /// RemoveEntitiesCore.
        /// </summary>
        Dictionary<IReadOnlyList<Entity>, MappedEntityWrapper> entityWrappers;

        public event EventHandler MappedEntitiesChanged;

        private ReaderWriterLockSlim sync = new ReaderWriterLockSlim();

        public MapDataManager()
        {
            // Layers 0 through 159 are valid, and every bucket is created up front so Add and
            // Remove never meet a null bucket.
            mappedEntityBuckets = new MapLayerEntityBucket[160];
            for (int i = 0; i < mappedEntityBuckets.Length; i++)
            {
                mappedEntityBuckets[i] = new MapLayerEntityBucket();
            }
            entityWrappers = new Dictionary<IReadOnlyList<Entity>, MappedEntityWrapper>();
        }

        /// <summary>
        /// If AddEntitiesCore throws, no event is raised.
        /// </summary>
        public void AddEntitiesWithEvent(IReadOnlyList<Entity> entities)
        {
            AddEntitiesCore(entities);
            OnMappedEntitiesChanged(EventArgs.Empty);
        }

        public void AddEntitiesCore(IReadOnlyList<Entity> entities)
        {
            // Built outside the lock because it may sort the whole package.
            MappedEntityWrapper wrapper = new MappedEntityWrapper(entities);

            // The lock does not allow recursion by default, so calling this on a thread that is
            // still enumerating MappedEntities throws LockRecursionException.
            sync.EnterWriteLock();
            try
            {
                foreach (KeyValuePair<int, IReadOnlyList<Entity>> kvp in wrapper.EntitiesByMapLayer)
                {
                    // A too-high layer throws after taking back the slices already added.
                    if (kvp.Key >= mappedEntityBuckets.Length)
                    {
                        foreach (KeyValuePair<int, IReadOnlyList<Entity>> added in wrapper.EntitiesByMapLayer)
                            if (added.Key < mappedEntityBuckets.Length) mappedEntityBuckets[added.Key].Remove(added.Value);
                        // The type of the first entity in the offending slice goes into the
                        // message, and an empty slice leaves the type out.
                        Entity ent = kvp.Value.Count != 0 ? kvp.Value[0] : null;
                        throw new NotSupportedException("Map layer of " + kvp.Key.ToString() + " is too high." + (ent != null ? " Type: " + ent.GetType().FullName : string.Empty));
                    }
                    // Example: a package with entities on layers 2 and 5 adds one slice to bucket
                    // 2 and one slice to bucket 5.
                    mappedEntityBuckets[kvp.Key].Add(kvp.Value);
                }
                // Adding the same list twice replaces the first set of slices.
                MappedEntityWrapper previous;
                // The new slices are added before the old ones are removed, and the dictionary
                // entry is then overwritten with the new wrapper.
                if (entityWrappers.TryGetValue(entities, out previous))
                    foreach (KeyValuePair<int, IReadOnlyList<Entity>> kvp in previous.EntitiesByMapLayer)
                        mappedEntityBuckets[kvp.Key].Remove(kvp.Value);
                entityWrappers[entities] = wrapper;
            }
            finally
            {
                sync.ExitWriteLock();
            }
        }

        public bool ContainsEntityPackage(IReadOnlyList<Entity> entities)
        {
            sync.EnterReadLock();
            try
            {
                // Reports whether this list was added and has not yet been removed.
                return entityWrappers.ContainsKey(entities);
            }
            finally
            {
                sync.ExitReadLock();
            }
        }

        public void RemoveEntitiesWithEvent(IReadOnlyList<Entity> entities)
        {
            // RemoveEntitiesCore throws for a list that was never added, and in that case no event
            // is raised.
            RemoveEntitiesCore(entities);
            OnMappedEntitiesChanged(EventArgs.Empty);
        }

        public void RemoveEntitiesCore(IReadOnlyList<Entity> entities)
        {
            sync.EnterWriteLock();
            try
            {
                MappedEntityWrapper wrapper;
                if (!entityWrappers.TryGetValue(entities, out wrapper))
                {
                    throw new InvalidOperationException("The specified entities have not been added.");
                }
                foreach (KeyValuePair<int, IReadOnlyList<Entity>> kvp in wrapper.EntitiesByMapLayer)
                {
                    // Removes the very slice objects created when the package was added.
                    mappedEntityBuckets[kvp.Key].Remove(kvp.Value);
                }
                // Once the entry is dropped, removing the same list a second time throws.
                entityWrappers.Remove(entities);
            }
            finally
            {
                sync.ExitWriteLock();
            }
        }

        /// <summary>
        /// The read lock is held while the caller enumerates; dispose the enumerator or it stays
        /// held.
        /// </summary>
        public IEnumerable<Entity> MappedEntities
        {
            get
            {
                sync.EnterReadLock();
                try
                {
                    // Example: an entity on layer 3 is yielded before an entity on layer 10,
                    // whatever order their packages were added in.
                    for (int layer = 0; layer < mappedEntityBuckets.Length; layer++)
                    {
                        foreach (Entity entity in mappedEntityBuckets[layer].MappedEntities)
                        {
                            yield return entity;
                        }
                    }
                }
                finally
                {
                    // This runs when the enumeration finishes or its enumerator is disposed, such
                    // as at the end of a foreach.
                    sync.ExitReadLock();
                }
            }
        }

        protected virtual void OnMappedEntitiesChanged(EventArgs e)
        {
            if (MappedEntitiesChanged != null)
            {
                MappedEntitiesChanged(this, e);
            }
        }

        /// <summary>
        /// Lets a caller raise the event itself after Core calls, so the event is raised only when
        /// that caller chooses.
        /// </summary>
        public void RaiseMappedEntitiesChanged()
        {
            OnMappedEntitiesChanged(EventArgs.Empty);
        }
    }
}
