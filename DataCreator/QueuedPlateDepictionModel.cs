/*
 * Plain data carriers for plate depiction: a queued plate with its id, title and dates, and the
 * depiction payload with its format, bytes and dates.
 */
using System;

namespace DataCreator
{
    internal class QueuedPlateDepictionModel
    {
        public int PlateId { get; set; }

        public DateTime EffectiveStartDate { get; set; }

        public DateTime EffectiveEndDate { get; set; }

        public string Title { get; set; }

        public PlateDepictionModel ExistingDepiction { get; set; }
    }

    internal class PlateDepictionModel
    {
        public int DataType { get; set; }

        public byte[] Data { get; set; }

        public DateTime EffectiveStartDate { get; set; }

        public DateTime EffectiveEndDate { get; set; }
    }
}
