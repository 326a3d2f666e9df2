/*
 * Holds references to entity lists and yields all their entities lazily in insertion order; it
 * does no locking and accepts duplicates.
 */
using System.Collections.Generic;
namespace Garvelix.Mapping.Managers
{
    internal class MapLayerEntityBucket
    {
        private List<IReadOnlyList<Entity>> packages;

        public MapLayerEntityBucket()
        {
            packages = new List<IReadOnlyList<Entity>>();
        }

        public void Add(IReadOnlyList<Entity> package)
        {
            packages.Add(package);
        }

        public void Remove(IReadOnlyList<Entity> package)
        {
            // Removes only the first list equal to the argument; a list that was never added
            // leaves the bucket unchanged.
            packages.Remove(package);
        }

        /// <summary>
        /// Enumerates live; changing the bucket during iteration makes the List enumerator throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerable<Entity> MappedEntities
        {
            get
            {
                foreach (IReadOnlyList<Entity> package in packages)
                {
                    foreach (Entity entity in package)
                    {
                        yield return entity;
                    }
                }
            }
        }
    }
}
