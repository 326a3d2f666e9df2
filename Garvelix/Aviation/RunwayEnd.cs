using System;
using System.Globalization;
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// One direction of use of a runway, named by its designator (e.g. "09" or "27L"). The
	/// threshold is where landing may begin; a displaced threshold lies that far inside the
	/// runway's physical end.
	/// </summary>
	public class RunwayEnd
	{
		readonly Runway runway;
		string identifier = string.Empty;

		internal RunwayEnd(Runway runway)
		{
			this.runway = runway;
		}

		public Runway Runway => this.runway;

		/// <summary>The other end of the same runway.</summary>
		public RunwayEnd OppositeEnd => this.runway.BaseEnd == this ? this.runway.FarEnd : this.runway.BaseEnd;

		/// <summary>The designator, e.g. "09" or "27L"; empty for an end not in use.</summary>
		public string Identifier
		{
			get => this.identifier;
			set => this.identifier = value ?? string.Empty;
		}

		/// <summary>The threshold's position; Unknown when not entered.</summary>
		public EarthPosition ThresholdPosition { get; set; } = EarthPosition.Unknown;

		/// <summary>How far the threshold lies inside the runway's physical end, in metres.</summary>
		public float ThresholdDisplacementMetres { get; set; }

		/// <summary>
		/// The runway's physical end at this end: the threshold moved back, away from the opposite
		/// end, by the displacement. Unknown when the threshold is.
		/// </summary>
		public EarthPosition EndPosition
		{
			get
			{
				double bearing = GetTrueBearing();
				if(ThresholdDisplacementMetres == 0 || ThresholdPosition == EarthPosition.Unknown || double.IsNaN(bearing))
					return ThresholdPosition;

				return GreatCircle.CalculatePosition(ThresholdPosition, bearing + 180, ThresholdDisplacementMetres / 1852.0);
			}
		}

		/// <summary>
		/// The true bearing from this threshold to the opposite one; NaN unless both are known.
		/// </summary>
		public float TrueBearing
		{
			get
			{
				EarthPosition opposite = OppositeEnd.ThresholdPosition;
				if(ThresholdPosition == EarthPosition.Unknown || opposite == EarthPosition.Unknown)
					return float.NaN;

				return (float)GreatCircle.CalculateHeading(ThresholdPosition, opposite);
			}
		}

		/// <summary>
		/// Returns the direction of take-off and landing from this end, as a true bearing. It is
		/// the bearing between the thresholds when both are known; otherwise the designator's
		/// bearing (ten times its number), which is magnetic, stands in for it. NaN when the
		/// designator is not a normal one (two digits 01-36, then optionally letters).
		/// </summary>
		public double GetTrueBearing()
		{
			double designatorBearing = GetDesignatorBearing(this.identifier);
			if(double.IsNaN(designatorBearing))
				return double.NaN;

			float trueBearing = TrueBearing;
			return float.IsNaN(trueBearing) ? designatorBearing : trueBearing;
		}

		/// <summary>
		/// Returns the bearing a designator names ("09L" gives 90), or NaN if the text is not two
		/// digits from 01 to 36 followed only by letters.
		/// </summary>
		internal static double GetDesignatorBearing(string identifier)
		{
			if(identifier == null || identifier.Length < 2 || !char.IsDigit(identifier[0]) || !char.IsDigit(identifier[1]))
				return double.NaN;

			for(int i = 2; i < identifier.Length; i++)
			{
				if(!char.IsLetter(identifier[i]))
					return double.NaN;
			}

			int number = int.Parse(identifier.Substring(0, 2), CultureInfo.InvariantCulture);
			if(number < 1 || number > 36)
				return double.NaN;

			return number * 10.0;
		}
	}
}
