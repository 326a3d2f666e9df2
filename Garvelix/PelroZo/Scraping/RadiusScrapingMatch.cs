/*
 * Mutable value type that pairs a RadiusNm value with an Index and a Length.
 */
using System;
using System.Text.Json.Serialization;

using Garvelix.Aviation;

namespace Garvelix.PelroZo.Scraping
{
    internal struct RadiusScrapingMatch
    {
        public double RadiusNm;
        public int Index, Length;
    }
}
