/*
 * Adds position queries on top of EntityManager. Each query walks the manager's own sequence, so
 * it holds the read lock for as long as it iterates. A cheap SphereRegion containment test comes
 * before the exact GreatCircle distance check, and an optional predicate filters candidates.
 */
using System;
using System.Collections.Generic;
namespace Garvelix.Mapping.Managers
{
    public class PositionEntityManager<T> : EntityManager<T> where T : SpotEntity
    {
        public PositionEntityManager(MapDataManager mapData)
            : base(mapData)
        {
        }

        public IEnumerable<T> FindWithin(EarthPosition centerPoint, double radius)
        {
            return FindWithin(centerPoint, radius, null);
        }

        /// <summary>
        /// An iterator, so nothing runs and no lock is taken until the caller starts enumerating.
        /// The read lock is held until the caller's loop ends or is disposed.
        /// </summary>
        public IEnumerable<T> FindWithin(EarthPosition centerPoint, double radius, IsSuitableDelegate suitable)
        {
            SphereRegion clippingRegion = new SphereRegion(centerPoint, radius);
            foreach (T candidate in this)
            {
                if (candidate.IsInside(clippingRegion))
                {
                    if (suitable == null || suitable(candidate))
                    {
                        // The region test is only a coarse filter; the exact great-circle distance
                        // decides, and a distance equal to radius is included.
                        if (GreatCircle.CalculateDistance(centerPoint, candidate.Position) <= radius)
                            yield return candidate;
                    }
                }
            }
        }

        /// <summary>
        /// Uses exact position equality and returns the first match in package order, or null when
        /// no entity matches.
        /// </summary>
        public T FindAt(EarthPosition position)
        {
            foreach (T entity in this)
            {
                if (entity.Position == position)
                    return entity;
            }
            return default(T);
        }

        public T FindNearest(EarthPosition position)
        {
            // NaN means no radius limit: no region test and no distance cut-off.
            return FindNearest(position, double.NaN);
        }

        public T FindNearest(EarthPosition position, double maximumRadius)
        {
            return FindNearest(position, maximumRadius, null);
        }

        public T FindNearest(EarthPosition position, double maximumRadius, IsSuitableDelegate suitable)
        {
            // NaN compares false here, so the unlimited search passes this check.
            if (maximumRadius > 1000.0)
            {
                // Earth might be distorted in some 2D views and GreatCircle.CalculateDistance will calculate distanse on distorted Earth
                // but search area limiting on the next code rows will be done using radius value in distanse coordinates.
                // In such situation is possible that entity that is far away will be detected as closest.
                throw new ArgumentOutOfRangeException();
            }

            // Starts at double.MaxValue so the first qualifying entity always replaces it.
            double distance = double.MaxValue;
            T candidateNearest = default(T);
            SphereRegion clippingRegion = double.IsNaN(maximumRadius) ?
                SphereRegion.Empty : new SphereRegion(position, maximumRadius);

            foreach (T entity in this)
            {
                if (suitable == null || suitable(entity))
                {
                    if (clippingRegion.IsEmpty || entity.IsInside(clippingRegion))
                    {
                        // ignoring azimuth and altitude - just using position
                        double candidateDistance = GreatCircle.CalculateDistance(position, entity.Position);
                        // Unlike FindWithin, a distance equal to maximumRadius is excluded here.
                        if (double.IsNaN(maximumRadius) || candidateDistance < maximumRadius)
                        {
                            // A strict comparison keeps the first entity found when two are
                            // equally near; null is returned when none qualifies.
                            if (candidateDistance < distance)
                            {
                                distance = candidateDistance;
                                candidateNearest = entity;
                            }
                        }
                    }
                }
            }
            return candidateNearest;
        }

        public delegate bool IsSuitableDelegate(T candidate);
    }
}
