/*
 * Splits a list of entities into runs of equal MapLayer, each run exposed as a SubsetCollection
 * window rather than a copy. The entities are first sorted by layer when the first-entity check
 * finds a lower layer later in the list. EntitiesByMapLayer then holds one (layer, run) pair per
 * run, in list order.
 */
using System;
using System.Collections.Generic;
namespace Garvelix.Mapping.Managers
{
    internal class MappedEntityWrapper
    {
        private List<KeyValuePair<int, IReadOnlyList<Entity>>> entitiesByMapLayer;

        public MappedEntityWrapper(IReadOnlyList<Entity> entities)
        {
            // Minus one marks that no entity has been seen yet.
            int firstLayer = -1;
            bool reorderRequired = false;

            foreach (Entity s in entities)
            {
                if (firstLayer == -1)
                {
                    firstLayer = s.MapLayer;
                }
                else if (s.MapLayer != firstLayer && s.MapLayer < firstLayer)
                {
                    reorderRequired = true;
                    break;
                }
            }
            if (reorderRequired)
            {
                // Sorting works on a copy, so the caller's list keeps its order.
                List<Entity> sortedEntities = new List<Entity>(entities);
                // List.Sort is not stable, so entities that share a layer may come out in a
                // different relative order.
                sortedEntities.Sort((s1, s2) => s1.MapLayer.CompareTo(s2.MapLayer));
                entities = sortedEntities;
            }

            entitiesByMapLayer = new List<KeyValuePair<int, IReadOnlyList<Entity>>>();
            int currentLayer = -1;
            int currentIndex = -1;

            // A run is closed when the layer changes. For layers 1,1,4, the pair (1, start 0,
            // count 2) is added at index 2, and the last run is added after the loop.
            for (int entityIndex = 0; entityIndex < entities.Count; entityIndex++)
            {
                if (entities[entityIndex].MapLayer != currentLayer)
                {
                    if (currentIndex != -1)
                    {
                        SubsetCollection<Entity> subsetCollection = new SubsetCollection<Entity>(entities, currentIndex, entityIndex - currentIndex);
                        entitiesByMapLayer.Add(new KeyValuePair<int, IReadOnlyList<Entity>>(currentLayer, subsetCollection));
                    }
                    currentLayer = entities[entityIndex].MapLayer;
                    currentIndex = entityIndex;
                }
            }
            // Closes the final run. For empty input currentIndex stays -1 and no pairs are
            // produced.
            if (currentIndex != -1)
            {
                SubsetCollection<Entity> subsetCollection = new SubsetCollection<Entity>(entities, currentIndex, entities.Count - currentIndex);
                entitiesByMapLayer.Add(new KeyValuePair<int, IReadOnlyList<Entity>>(currentLayer, subsetCollection));
            }
        }

        public List<KeyValuePair<int, IReadOnlyList<Entity>>> EntitiesByMapLayer
        {
            get { return entitiesByMapLayer; }
        }
    }
}
