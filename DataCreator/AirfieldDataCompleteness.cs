using System;
using System.Collections.Generic;
using Garvelix.Aviation;
using Garvelix.Mapping;

namespace DataCreator
{
    /// <summary>
    /// Rates how complete an aerodrome's mapping, circuit and runway data is. Each method returns a
    /// DataCompleteness level and sets notes to a short label for display, which stays empty when
    /// nothing needs saying.
    /// </summary>
    internal static class AirfieldDataCompleteness
    {
        public static DataCompleteness GetMappingStatus(Aerodrome airfield, out String notes)
        {
            notes = String.Empty;

            // Some airfields inherently have no mapping, such as ultralight fields, gliding sites or simple HLS.
            if (airfield.TrafficType == AirfieldPrimaryTrafficType.Ultralight ||
                airfield.TrafficType == AirfieldPrimaryTrafficType.Glider ||
                airfield.TrafficType == AirfieldPrimaryTrafficType.Helicopter)
                return DataCompleteness.Complete;

            // An aerodrome with no mapped entities at all can't be rated any other way, so it
            // returns Missing straight away.
            if (airfield.MappedEntities.Length == 0)
            {
                notes = "None";
                return DataCompleteness.Missing;
            }

            bool containsIndustrial = false;

            // Keep in mind merged/superimposed static entities are a thing
            // Scan for positive signs of mapping or negative signs of industrial aerodromes, otherwise returning missing.
            foreach (Garvelix.Mapping.Entity entity in airfield.MappedEntities)
            {
                // Only AirfieldDetail2D entities count. Other entity types never change the
                // result, so a field mapped solely with other entities still comes out Missing.
                AirfieldDetail2D details = entity as AirfieldDetail2D;
                if (details != null)
                {
                    // Livestock on its own only lifts the result to Basic. Any detail that is
                    // neither Livestock nor PAPI returns Complete at once, whatever else the list
                    // holds.
                    if (details.Type == AirfieldDetail2DType.Livestock)
                        containsIndustrial = true;

                    // Landing lights are not enough to indicate mapping completeness.
                    else if (details.Type != AirfieldDetail2DType.PAPI)
                    {
                        // For a Complete result the notes hold the total count of mapped entities,
                        // not just the qualifying ones.
                        notes = airfield.MappedEntities.Length.ToString();
                        return DataCompleteness.Complete;
                    }
                }
            }

            if (containsIndustrial)
            {
                notes = "Some";
                return DataCompleteness.Basic;
            }

            notes = "None";
            return DataCompleteness.Missing;
        }

        public static DataCompleteness GetCircuitStatus(Aerodrome airfield, out String notes)
        {
            notes = String.Empty;

            // A single circuit counts as Complete before the traffic type and runway checks run,
            // so these checks are skipped.
            if (airfield.Circuits.Length == 1)
            {
                notes = "Simple";
                return DataCompleteness.Complete;
            }

            // Glider sites are extremely varied in their operation, many don't have circuits at all.
            // Rotorcraft sites also often do not publish a circuit. If we create one, it is a courtesy rather than something to rely on or assume.
            if (airfield.TrafficType == AirfieldPrimaryTrafficType.Ultralight ||
                airfield.TrafficType == AirfieldPrimaryTrafficType.Glider ||
                airfield.TrafficType == AirfieldPrimaryTrafficType.Helicopter)
                return DataCompleteness.Complete;

            // Takes a copy so that matched ends can be removed without touching
            // airfield.RunwayEnds. The starting count is kept for comparison below.
            List<RunwayEnd> runwayEnds = new List<RunwayEnd>(airfield.RunwayEnds);
            int runwayEndCount = runwayEnds.Count;

            if (runwayEndCount == 0)
                return DataCompleteness.Complete;      // Probably no runways.

            bool hasTrafficGuidanceElement = false;
            foreach (Garvelix.Mapping.Entity entity in airfield.MappedEntities)
            {
                AirfieldTrafficGuidance instructions = entity as AirfieldTrafficGuidance;
                if (instructions != null && instructions.RunwayIdentifier.Length > 0)
                {
                    // An identifier such as "09/27" covers both ends. The text before and after
                    // the first '/' is matched separately. Anything after a second '/' stays in
                    // the direction part.
                    String runway = instructions.RunwayIdentifier;
                    String direction = String.Empty;
                    if (runway.IndexOf('/') != -1)
                    {
                        direction = runway.Substring(runway.IndexOf('/') + 1);
                        runway = runway.Substring(0, runway.IndexOf('/'));
                        RemoveRunwayEnds(runwayEnds, new String[] { runway, direction });
                    }
                    else
                        RemoveRunwayEnds(runwayEnds, new String[] { runway });
                }

                // Any guidance element counts here, even one with an empty runway identifier that
                // matched nothing.
                if (instructions != null)
                    hasTrafficGuidanceElement = true;
            }

            // No runway end was matched by any guidance. The result is Basic if some guidance
            // exists and Missing if none does.
            if (runwayEnds.Count == runwayEndCount)
            {
                if (hasTrafficGuidanceElement)
                {
                    notes = "Some";
                    return DataCompleteness.Basic;
                }
                else
                {
                    notes = "No Data";
                    return DataCompleteness.Missing;
                }

            }

            // Every end is covered, so the result is Complete. The notes stay empty in this case.
            if (runwayEnds.Count == 0)
                return DataCompleteness.Complete;

            notes = "Some";
            return DataCompleteness.Basic;
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift the entries still to be checked.
        /// Identifiers must match exactly, and the comparison is case-sensitive.
        /// </summary>
        private static void RemoveRunwayEnds(List<RunwayEnd> runwayEnds, String[] runwayEndIdentifiers)
        {
            for (int i = runwayEnds.Count - 1; i > -1; i--)
            {
                if (Array.IndexOf(runwayEndIdentifiers, runwayEnds[i].Identifier) != -1)
                    runwayEnds.RemoveAt(i);
            }
        }

        public static DataCompleteness GetRunwayStatus(Aerodrome airfield, out String notes)
        {
            notes = String.Empty;

            // Runway data is meaningless for rotorcraft and ultralight operations.
            // For sailplanes it's not meaningless, even for landables it could be desirable, but it's too difficult to determine completeness in these cases.
            if (airfield.TrafficType == AirfieldPrimaryTrafficType.Ultralight ||
                airfield.TrafficType == AirfieldPrimaryTrafficType.Glider ||
                airfield.TrafficType == AirfieldPrimaryTrafficType.Helicopter)
                return DataCompleteness.Complete;

            // We can get aiming point data a lot of the time, but missing thresholds means we don't know lengths and base->far orientation.
            if (airfield.Runways.Length == 0)
            {
                notes = "Missing";
                return DataCompleteness.Missing;
            }

            bool allMapped = true;
            bool someMapped = false;

            foreach (Runway runway in airfield.Runways)
            {
                // A runway counts as mapped only when both thresholds are known. A single unknown
                // threshold is enough to clear allMapped.
                if (runway.BaseThresholdPosition == EarthPosition.Unknown || runway.FarThresholdPosition == EarthPosition.Unknown)
                    allMapped = false;
                else
                    someMapped = true;
            }

            if (!allMapped && someMapped)
            {
                notes = "Some Mapped";
                return DataCompleteness.Basic;
            }

            if (!someMapped)
            {
                notes = "Unmapped";
                return DataCompleteness.Missing;
            }

            // Great if we have surface, doesn't detract from completeness though if it is unknown.
            foreach (Runway runway in airfield.Runways)
            {
                if (runway.SurfaceType == RunwaySurfaceType.Undefined)
                {
                    notes = "Unknown Surface";
                    return DataCompleteness.Basic;
                }
            }

            return DataCompleteness.Complete;
        }
    }
}
