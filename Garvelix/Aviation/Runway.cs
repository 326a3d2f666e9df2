using System;
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// A runway with its two ends: the base end and the far end, which is used in the opposite
	/// direction. A runway used one way only has an empty far identifier.
	/// </summary>
	public class Runway
	{
		readonly float length;
		readonly float width;
		readonly RunwaySurfaceType surfaceType;
		readonly RunwayEnd baseEnd;
		readonly RunwayEnd farEnd;
		string notes = string.Empty;

		/// <param name="length">The length in metres.</param>
		/// <param name="width">The width in metres; 0 when not known.</param>
		public Runway(float length, float width, RunwaySurfaceType surfaceType)
		{
			this.length = length;
			this.width = width;
			this.surfaceType = surfaceType;
			this.baseEnd = new RunwayEnd(this);
			this.farEnd = new RunwayEnd(this);
		}

		/// <summary>The length in metres.</summary>
		public float Length => this.length;

		/// <summary>The width in metres; 0 when not known.</summary>
		public float Width => this.width;

		public bool HasWidth => this.width > 0;

		public RunwaySurfaceType SurfaceType => this.surfaceType;

		public RunwayAccuracy Accuracy { get; set; }

		public string Notes
		{
			get => this.notes;
			set => this.notes = value ?? string.Empty;
		}

		public RunwayEnd BaseEnd => this.baseEnd;

		public RunwayEnd FarEnd => this.farEnd;

		public string BaseIdentifier
		{
			get => this.baseEnd.Identifier;
			set => this.baseEnd.Identifier = value;
		}

		public string FarIdentifier
		{
			get => this.farEnd.Identifier;
			set => this.farEnd.Identifier = value;
		}

		/// <summary>
		/// Both designators, e.g. "09/27", or the base one alone when the far end has none.
		/// </summary>
		public string Identifier => FarIdentifier.Length == 0 ? BaseIdentifier : BaseIdentifier + "/" + FarIdentifier;

		public EarthPosition BaseThresholdPosition
		{
			get => this.baseEnd.ThresholdPosition;
			set => this.baseEnd.ThresholdPosition = value;
		}

		public EarthPosition FarThresholdPosition
		{
			get => this.farEnd.ThresholdPosition;
			set => this.farEnd.ThresholdPosition = value;
		}

		/// <summary>The physical end of the runway at the base end.</summary>
		public EarthPosition BaseEndPosition => this.baseEnd.EndPosition;

		/// <summary>The physical end of the runway at the far end.</summary>
		public EarthPosition FarEndPosition => this.farEnd.EndPosition;

		public double BaseTrueBearing => this.baseEnd.GetTrueBearing();

		public double FarTrueBearing => this.farEnd.GetTrueBearing();

		/// <summary>
		/// Whether both thresholds are known, so that the runway can be drawn where it lies.
		/// </summary>
		public bool IsPrecise => BaseThresholdPosition != EarthPosition.Unknown && FarThresholdPosition != EarthPosition.Unknown;

		/// <summary>
		/// Estimates the true bearing of the base end: the bearing between the thresholds when
		/// both are known, otherwise the bearing a designator names (the base one, or the far
		/// one turned round), corrected from magnetic to true with the declination at the given
		/// position (the aerodrome's) today, or left uncorrected when the position is not valid. NaN
		/// when neither way works.
		/// </summary>
		public double EstimateBaseTrueBearing(EarthPosition position)
		{
			if(IsPrecise)
				return GreatCircle.CalculateHeading(BaseThresholdPosition, FarThresholdPosition);

			double magnetic = RunwayEnd.GetDesignatorBearing(BaseIdentifier);
			if(double.IsNaN(magnetic))
				magnetic = RunwayEnd.GetDesignatorBearing(FarIdentifier) + 180;
			if(double.IsNaN(magnetic))
				return double.NaN;
			if(!EarthPosition.IsValid(position))
				return BearingUtilities.Normalize(magnetic);

			MagneticDeclinationWarning warning;
			float declination = new MagneticDeclination().CalculateDeclination(DateTime.UtcNow, position.LatitudeInDegrees, position.LongitudeInDegrees, 0, out warning);
			return BearingUtilities.Normalize(magnetic + declination);
		}
	}
}
