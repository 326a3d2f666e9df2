/*
 * Keeps a list of entity packages behind a ReaderWriterLockSlim and presents all their entities as
 * one flat sequence. AddPackage and RemovePackage change the list under the write lock, then,
 * outside the lock, pass the package's entities to the MapDataManager (if one was given) and to
 * overridable hooks. A non-background change raises EntitiesChanged at once. A background change
 * only sets a dirty flag, which PerformPostPackageLoadTasksForegroundThread later reads and
 * clears, so any number of batched changes raise the event once. Enumeration holds the read lock
 * until the enumerator is disposed, so writers wait while a foreach is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
namespace Garvelix.Mapping.Managers
{
    public class EntityManager<T> : IEnumerable<T> where T : Entity
    {
        private MapDataManager mapData;
        /// <summary>
        /// Kept in the order added, with no duplicate check: adding the same package twice lists it
        /// twice, and its entities are counted and enumerated twice.
        /// </summary>
        List<EntityPackage<T>> packages; //all packages
        /// <summary>
        /// Set by background adds and removes, and read and cleared together by
        /// PerformPostPackageLoadTasksForegroundThread under the write lock.
        /// </summary>
        private bool dirty;

        public event EventHandler EntitiesChanged;

        /// <summary>
        /// Guards packages and dirty, and is handed to SafeEnumeratorSlim so that enumeration holds
        /// its read lock.
        /// </summary>
        private ReaderWriterLockSlim sync = new ReaderWriterLockSlim();

        public EntityManager(MapDataManager mapData)
        {
            this.mapData = mapData;
            packages = new List<EntityPackage<T>>();
        }

        protected MapDataManager MapDataManager
        {
            get { return mapData; }
        }

        /// <summary>
        /// Returns the count of entities in all packages within this entity manager
        /// </summary>
        public int Count
        {
            get 
            {
                sync.EnterReadLock();
                try
                {
                    // The sum over packages, so the result is 0 when there are no packages or
                    // every package is empty.
                    int count = 0;
                    foreach (EntityPackage<T> package in packages)
                    {
                        count += package.Entities.Count;
                    }
                    return count;
                }
                finally
                {
                    sync.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Copies into a new array under the read lock, so the caller can use the result after the
        /// lock is released.
        /// </summary>
        public T[] ToArray()
        {
            sync.EnterReadLock();
            try
            {
                List<T> finalEntityCollection = new List<T>();
                foreach (EntityPackage<T> package in packages)
                {
                    finalEntityCollection.AddRange(package.Entities);
                }
                return finalEntityCollection.ToArray();
            }
            finally
            {
                sync.ExitReadLock();
            }
        }
        
        public virtual bool PerformPostPackageLoadTasksForegroundThread()
        {
            bool packageAdded = false;
            sync.EnterWriteLock();
            try
            {
                // The flag is read and cleared under one write lock, so a concurrent background
                // add cannot be cleared without being reported.
                packageAdded = dirty;
                dirty = false;
            }
            finally
            {
                sync.ExitWriteLock();
            }

            // This methid is invoked at start and end of any background task at which 
            // packages could have been loaded
            if (packageAdded)
            {
                // Raised after the lock is released: this lock does not allow recursion, so a
                // handler that reads Count or ToArray while the lock was held would throw.
                OnEntitiesChanged(EventArgs.Empty);
            }
            // Returns false whether or not the event was raised.
            return false;
        }
       
        protected virtual void OnEntitiesChanged(EventArgs e)
        {
            if (this.EntitiesChanged != null)
            {
                EntitiesChanged(this, e);
            }
        }

        public void AddPackage(EntityPackage<T> package, bool backgroundLoading)
        {
            sync.EnterWriteLock();
            try
            {
                // Only the list change and the flag need the lock; mapping and hooks below run
                // after it is released.
                packages.Add(package);
                if (backgroundLoading)
                {
                    dirty = true;
                }
            }
            finally
            {
                sync.ExitWriteLock();
            }
            // The result is true only when map data exists, and only then is
            // RaiseMappedEntitiesChanged called for a foreground add.
            bool entitiesMapped = MapEntities(package.Entities);
            EntitiesAdded(package.Entities);
            if (!backgroundLoading)
            {
                OnEntitiesChanged(EventArgs.Empty);
                if (entitiesMapped)
                    this.MapDataManager.RaiseMappedEntitiesChanged();
            }
        }

        public void RemovePackage(EntityPackage<T> package, bool backgroundLoading)
        {
            sync.EnterWriteLock();
            try
            {
                // List.Remove drops only the first matching entry. The unmap and hooks below run
                // whether or not the package was found.
                packages.Remove(package);
                if (backgroundLoading)
                {
                    dirty = true;
                }
            }
            finally
            {
                sync.ExitWriteLock();
            }

            bool entitiesWereUnmapped = UnmapEntities(package.Entities);
            EntitiesRemoved(package.Entities);
            if (!backgroundLoading)
            {
                OnEntitiesChanged(EventArgs.Empty);
                if (entitiesWereUnmapped)
                    this.MapDataManager.RaiseMappedEntitiesChanged();
            }
        }
        public IEnumerable<EntityPackage<T>> GetPackages()
        {
            sync.EnterReadLock();
            try
            {
                // Returns an array copy, so callers can iterate it without holding the lock while
                // packages change.
                return packages.ToArray();
            }
            finally
            {
                sync.ExitReadLock();
            }
        }

        /// <summary>
        /// Empty by default; subclasses override it to react after the entities have been handed to
        /// the map data.
        /// </summary>
        protected virtual void EntitiesAdded(IReadOnlyList<T> entities)
        {
        }

        /// <summary>
        /// Returns true when the entities were passed to the map data, and false when no
        /// MapDataManager was given.
        /// </summary>
        protected virtual bool MapEntities(IReadOnlyList<T> entities)
        {
            if (mapData != null)
            {
                mapData.AddEntitiesCore(entities);
                return true;
            }
            return false;
        }

        protected virtual void EntitiesRemoved(IReadOnlyList<T> entities)
        {
        }

        protected virtual bool UnmapEntities(IReadOnlyList<T> entities)
        {
            if (mapData != null)
            {
                mapData.RemoveEntitiesCore(entities);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A lazy walk with no locking of its own; it is reached only through the enumerators
        /// below, which hold the read lock.
        /// </summary>
        private IEnumerable<T> AllItems { get { foreach (EntityPackage<T> package in packages) { foreach (T entity in package.Entities) { yield return entity; } } } }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            // The read lock is taken here and released when foreach disposes the enumerator.
            // Adding or removing a package on the same thread inside such a loop asks for the
            // write lock while the read lock is held, which this non-recursive lock rejects with
            // an exception.
            return new SafeEnumeratorSlim<T>(AllItems, sync);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new SafeEnumeratorSlim<T>(AllItems, sync);
        }
    }
}
