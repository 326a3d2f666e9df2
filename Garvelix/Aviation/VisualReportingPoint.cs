using System;
using System.Collections.Generic;
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>A reporting point for visual flight.</summary>
	public class VisualReportingPoint : SpotEntity
	{
		readonly string name;
		readonly string identifier;
		readonly ReportingPointType type;
		readonly WaypointFlags flags;
		readonly string associatedEntityRaw;

		/// <param name="associatedEntityRaw">The stored reference to the airfield(s) the point belongs to, unresolved.</param>
		public VisualReportingPoint(string name, string identifier, EarthPosition position, ReportingPointType type, WaypointFlags flags, string associatedEntityRaw) : base(position)
		{
			this.name = name;
			this.identifier = identifier;
			this.type = type;
			this.flags = flags;
			this.associatedEntityRaw = associatedEntityRaw;
		}

		public override string Name => this.name;

		public string Identifier => this.identifier;

		public ReportingPointType Type => this.type;

		public WaypointFlags Flags => this.flags;

		public string AssociatedEntityRaw => this.associatedEntityRaw;

		/// <summary>
		/// The airfield references in AssociatedEntityRaw, which may hold several separated by
		/// commas, semicolons or spaces (e.g. "EGHI, EGHH"); none when it is empty.
		/// </summary>
		public IEnumerable<string> GetAssociatedEntities()
		{
			return (this.associatedEntityRaw ?? string.Empty).Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
		}
	}
}
