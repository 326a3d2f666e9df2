/*
 * Represents one airway section as a polyline map entity with a vertical range and a packed int in
 * the AirwayRawSegment layout (width, flags, type, direction). The owning Airway is set through
 * the internal Parent setter, and the display name and previous/next navigation through
 * Parent.Sections depend on it. GetInformation builds info-panel lines from the type, direction
 * and levels, using GetFriendlyLevels, and adds a magnetic track when its service provider is a
 * DataManager. ShouldCull hides sections by map scale according to the airway type.
 */
using System;
using System.Collections.Generic;
using Garvelix.Mapping;
using Garvelix.Aviation.Managers;

namespace Garvelix.Aviation
{
	/// <summary>Represents an actual airway segment placed at a certain altitude range.</summary>
	public class AirwaySection : LinearEntity
	{
		/// <summary>
		/// Stays null until the internal Parent setter runs.
		/// </summary>
		Airway parent;
		VerticalPosition minimumLevel;
		VerticalPosition maximumLevel;
		int packedData;

		public AirwaySection(PolylineGeometry geometry, VerticalPosition minimumLevel, VerticalPosition maximumLevel, int packedData) : base(geometry)
		{
			this.minimumLevel = minimumLevel;
			this.maximumLevel = maximumLevel;
			this.packedData = packedData;
		}

		public Airway Parent
		{
			get { return this.parent; }
			internal set { this.parent = value; }
		}

		public VerticalGeometry CreateVerticalGeometry()
		{
			return new VerticalGeometry(MinimumLevel, MaximumLevel);
		}

		public VerticalPosition MinimumLevel => this.minimumLevel;

		public VerticalPosition MaximumLevel => this.maximumLevel;

		public AirwayType Type => (AirwayType) unchecked((byte)(this.packedData >> 16));

		public AirwayDirection Direction => (AirwayDirection) unchecked((byte)(this.packedData >> 24));

		public byte LeftWidthByte => unchecked((byte)this.packedData);

		public AirwaySectionFlags Flags => (AirwaySectionFlags) unchecked((byte)(this.packedData >> 8));

		public override int MapLayer => 123;

		public override string GetNameForDisplay()
		{
			string text = "Route";
			// Falls back to "Route" when the stored type byte holds no defined AirwayType value.
			if(Enum.IsDefined(typeof(AirwayType), Type))
			{
				text = Obstruction.GetFriendlyEnum(typeof(AirwayType), Type);
			}

			if(Name.Length != 0)
				return Name + " " + text;
			else
				return text;
		}

		/// <summary>
		/// Reads through Parent, so a section not yet attached to an airway throws here.
		/// </summary>
		public override string Name => Parent.Identifier;

		/// <summary>
		/// Both tracks need at least two geometry points. They follow the first and last legs, not
		/// the line as a whole.
		/// </summary>
		public double FinishingTrack => GreatCircle.CalculateHeading(Geometry.Points[Geometry.Points.Length - 2],  Geometry.Points[Geometry.Points.Length - 1]);

		public double StartingTrack => GreatCircle.CalculateHeading(Geometry.Points[0],  Geometry.Points[1]);

		public EarthPosition StartPosition => Geometry.Points[0];

		public EarthPosition FinishPosition => Geometry.Points[Geometry.Points.Length - 1];

		public int PackedData => this.packedData;

		protected override void GetInformation(List<KeyValuePair<string, string>> information, object serviceProvider)
		{
			base.GetInformation(information, serviceProvider);

			VerticalGeometry geometry = new VerticalGeometry(MinimumLevel, MaximumLevel);

			// Gafor and pass routes show only the bottom of the range, and only when it is
			// nonzero. Other types use the level text.
			if(Type == AirwayType.GaforRoute)
			{
				if(geometry.Bottom.Value != 0)
				{
					information.Add(new KeyValuePair<string, string>("Reference Level", FormattingOptions.Default.FormatVerticalDistance(geometry.Bottom.GetAltitude())));
				}
			}
			else if(Type == AirwayType.PassRoute)
			{
				if(geometry.Bottom.Value != 0)
				{
					information.Add(new KeyValuePair<string, string>("Minimum Altitude", FormattingOptions.Default.FormatVerticalDistance(geometry.Bottom.GetAltitude())));
				}
			}
			else
			{
				string s = GetFriendlyLevels(true);
				if(s != null)
					information.Add(new KeyValuePair<string, string>("Level", s));
			}

			if(Direction == AirwayDirection.Forwards)
			{
				// Uses the overall first-to-last heading; Backwards turns it by 180 degrees before
				// converting it to a compass point.
				double heading = GreatCircle.CalculateHeading(this.Geometry.Points[0],  this.Geometry.Points[this.Geometry.Points.Length-1]);
				information.Add(new KeyValuePair<string, string>("Direction", BearingUtilities.GetCompassPoint(heading) + " Only"));
			}
			else if(Direction == AirwayDirection.Backwards)
			{
				double heading = GreatCircle.CalculateHeading(this.Geometry.Points[0],  this.Geometry.Points[this.Geometry.Points.Length-1]);
				information.Add(new KeyValuePair<string, string>("Direction", BearingUtilities.GetCompassPoint(heading - 180) + " Only"));
			}

			DataManager dataManager = serviceProvider as DataManager;
			if(dataManager != null)
			{
				if(Type == AirwayType.AtsRoute)
				{
					MagneticDeclinationWarning unused;
					// Declination is taken at the first point, at zero altitude and at the current
					// UTC time, and is subtracted from each true heading. For example, a true
					// track of 090 with a declination of 2 shows 088.
					float declination = dataManager.MagneticDeclination.CalculateDeclination(DateTime.UtcNow,Geometry.Points[0].LatitudeInDegrees, Geometry.Points[0].LongitudeInDegrees,0f, out unused);
					
					string str = string.Empty;
					// Unspecified lists both ways, joined by " / ". Any other direction than the
					// three tested leaves the text empty, but the line is still added.
					if(Direction == AirwayDirection.Unspecified || Direction==AirwayDirection.Forwards)
					{
						str += FormattingOptions.Default.FormatAngle(GreatCircle.CalculateHeading(Geometry.Points[0], Geometry.Points[Geometry.Points.Length-1]) - declination);
					}
					if(Direction==AirwayDirection.Unspecified || Direction==AirwayDirection.Backwards)
					{
						// The reverse track is the heading from the last point to the first, which
						// on a great circle is not simply the forward heading plus 180.
						str += (str.Length!=0?" / ":string.Empty) + FormattingOptions.Default.FormatAngle(GreatCircle.CalculateHeading(Geometry.Points[Geometry.Points.Length-1], Geometry.Points[0]) - declination);
					}
					information.Add(new KeyValuePair<String,String>("Mag Track", str));
				}
			}
		}

		public string GetFriendlyLevels(bool verbose)
		{
			// Returns null when the minimum is zero and the maximum is unlimited, and
			// GetInformation then adds no Level line.
			if(Direction == AirwayDirection.BothWithSetLevels)
			{
				return GetSetLevelsLabel(this, verbose);
			}
			if(MinimumLevel.Value == 0)
			{
				if(MaximumLevel == VerticalPosition.Unlimited)
					return null;

				// A flight-level ceiling ending in 99 is shown as the next round value with the
				// word "Below". For example, a maximum value of 4999 becomes "Below" with an
				// altitude of 5000; any other ceiling is shown after "Max".
				if(MaximumLevel.Type == VerticalPositionType.FlightLevel && ((MaximumLevel.Value % 100 == 99) || (MaximumLevel.Value % 1000 == 999)))
					return (verbose?"Below":"BLW") + " " + FormattingOptions.Default.FormatLevel(VerticalPosition.Altitude(MaximumLevel.Value+1), verbose, verbose);
				else
					return (verbose?"Max":"MAX") + " " + FormattingOptions.Default.FormatLevel(MaximumLevel, verbose, verbose);
			}
			else
			{
				return AirspaceEntity.FormatFriendlyVerticalGeometry(CreateVerticalGeometry(), verbose, verbose);
			}
		}

		static string GetSetLevelsLabel(AirwaySection section, bool verbose)
		{
			double trueTrack = GreatCircle.CalculateHeading(section.Geometry.Points[0], section.Geometry.Points[section.Geometry.Points.Length-1]);
			// The minimum level is labelled with the compass point of the first-to-last track and
			// the maximum with the opposite one. The ReverseLevels flag swaps which direction each
			// level belongs to.
			if((section.Flags & AirwaySectionFlags.ReverseLevels) == AirwaySectionFlags.ReverseLevels)
				trueTrack -= 180;

			string minimumText = FormattingOptions.Default.FormatLevel(section.MinimumLevel, verbose, verbose) + " " + BearingUtilities.GetCompassPoint(trueTrack);
			string maximumText = FormattingOptions.Default.FormatLevel(section.MaximumLevel, verbose, verbose) + " " + BearingUtilities.GetCompassPoint(trueTrack - 180);
			trueTrack = BearingUtilities.Normalize180(trueTrack);
			// Orders the pair so the label reads the same whichever way the points are stored: a
			// westerly first track puts minimumText first.
			if(trueTrack < 0)
			{
				return minimumText + ", " + maximumText;
			}
			else
			{
				return maximumText + ", " + minimumText;
			}
		}

		public AirwaySection GetNextSection()
		{
			if(Parent == null)
				throw new InvalidOperationException();

			// Expects Parent.Sections to be an AirwaySection array. The last section has no next
			// one and the first has no previous one, and both cases return null.
			AirwaySection[] sections = (AirwaySection[])Parent.Sections;
			int index = Array.IndexOf(sections,this);
			if(index >= sections.Length-1)
				return null;
			
			return sections[index + 1];
		}

		public AirwaySection GetPreviousSection()
		{
			if(Parent == null)
				throw new InvalidOperationException();

			AirwaySection[] sections = (AirwaySection[])Parent.Sections;
			int index = Array.IndexOf(sections,this);
			if(index <= 0)
				return null;
			
			return sections[index - 1];
		}

		public override bool ShouldCull(SphereRegion clippingRegion, double scale, float smallestDetailSize, float smallestDetailSizeNm)
		{
			switch(Type)
			{
				// The per-type limits run first, then the general limit above 2,000,000. VfrRoute
				// and MilitaryRoute are culled at exactly 2,000,000, which the general test alone
				// would keep.
				case AirwayType.HeliRoute: if (scale > 750000) return true; break;
				case AirwayType.VfrRoute: case AirwayType.MilitaryRoute: if (scale >= 2000000) return true; break;
				case AirwayType.Flyway: if (scale > 750000) return true; break;
				case AirwayType.PassRoute: if (scale > 500000) return true; break;
			}

			if(scale > 2000000)
				return true;
			
			// Gafor routes are also hidden when zoomed in below a scale of 50,000.
			if(Type == AirwayType.GaforRoute && scale < 50000)
				return true;

			return base.ShouldCull(clippingRegion, scale, smallestDetailSize, smallestDetailSizeNm);
		}
	}
}
