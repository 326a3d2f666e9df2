/*
 * Holds one airway segment's start and finish positions, its altitude limits, and a single int
 * that packs left width, flags, type and direction into one byte each. PackData builds that int,
 * and the LeftWidthByte, Flags, Type and Direction properties take it apart with shifts and byte
 * casts. AirwaySection decodes the same layout. No constructor sets the finish position, so it has
 * to be assigned before TrueTrack is read.
 */
using System;

using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// Positions, altitude limits, and other miscellaneous data which identifies an individual airway segment.
	/// </summary>
	public class AirwayRawSegment
	{
		int packedData;
		EarthPosition startPosition;
		VerticalPosition minimumAltitude;
		VerticalPosition maximumAltitude;
		EarthPosition finishPosition;
		/// <summary>
		/// Starts a segment with invalid altitude limits and all packed fields zeroed or unknown,
		/// and throws when the position fails EarthPosition.IsValid.
		/// </summary>
		public AirwayRawSegment(EarthPosition position)
		{
			if(!EarthPosition.IsValid(position))
				throw new InvalidOperationException();

			this.startPosition = position;
			this.minimumAltitude = VerticalPosition.Invalid;
			this.maximumAltitude = VerticalPosition.Invalid;
			this.packedData = PackData(0, AirwaySectionFlags.None, AirwayType.Unknown, AirwayDirection.Unspecified);
		}

		public AirwayRawSegment(string name, EarthPosition startPosition, VerticalPosition minimumAltitude, VerticalPosition maximumAltitude, byte leftWidthByte, AirwaySectionFlags flags, AirwayType type, AirwayDirection direction)
		{
			this.startPosition = startPosition;
			this.minimumAltitude = minimumAltitude;
			this.maximumAltitude = maximumAltitude;
			this.packedData = PackData(leftWidthByte, flags, type, direction);
		}

		/// <summary>
		/// Stores the packed int as given, so its byte layout has to match PackData's.
		/// </summary>
		public AirwayRawSegment(EarthPosition startPosition, VerticalPosition minimumAltitude, VerticalPosition maximumAltitude, int packedData)
		{
			if(!EarthPosition.IsValid(startPosition))
				throw new InvalidOperationException();

			this.startPosition = startPosition;
			this.minimumAltitude = minimumAltitude;
			this.maximumAltitude = maximumAltitude;
			this.packedData = packedData;
		}

		public static int PackData(byte leftWidthByte, AirwaySectionFlags flags, AirwayType type, AirwayDirection direction)
		{
			// Each value is cast to a byte first, so only its low 8 bits survive. For example,
			// width 5, type 2 and direction 1 give 5 + (2 << 16) + (1 << 24) = 16908293. A
			// direction of 128 or more makes the int negative, and the unchecked byte casts below
			// still read it back.
			return leftWidthByte | ((byte)flags)<<8 | ((byte)type)<<16 | ((byte)direction)<<24;
		}

		internal int PackedData => this.packedData;

		public EarthPosition FinishPosition
		{
			get { return finishPosition; }
			set { finishPosition = value; }
		}

		public EarthPosition StartPosition
		{
			get => this.startPosition;
			internal set { startPosition = value; }
		}

		public VerticalPosition MinimumAltitude => this.minimumAltitude;

		public VerticalPosition MaximumAltitude => this.maximumAltitude;

		public byte LeftWidthByte => unchecked((byte)this.packedData);

		public AirwaySectionFlags Flags => (AirwaySectionFlags) unchecked((byte)(this.packedData >> 8));

		/// <summary>
		/// Gives the great-circle heading from StartPosition to FinishPosition.
		/// </summary>
		public double TrueTrack => GreatCircle.CalculateHeading(StartPosition, FinishPosition);

		public AirwayType Type => (AirwayType) unchecked((byte)(this.packedData >> 16));

		public AirwayDirection Direction  => (AirwayDirection) unchecked((byte)(this.packedData >> 24));
	}
}
