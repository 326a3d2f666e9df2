using System;
using System.Globalization;

namespace Garvelix.Mapping {
	/// <summary>
	/// Specifies an earth position.
	/// </summary>
	[Serializable]
	public struct EarthPosition {
		/// <summary>
		/// The radius of the earth in nautical miles at its widest point, the equator.
		/// Value = 3,443.919807316.
		/// </summary>
		public const double EARTHRADIUS = 3443.919807316;

		/// <summary>
		/// The number of radians per degree.
		/// </summary>
		public const double DEGTORAD = Math.PI / 180;

		/// <summary>
		/// The number of degrees per radian.
		/// </summary>
		public const double RADTODEG = 180 / Math.PI;

		/// <summary>
		/// The 'unknown' value for the struct.
		/// </summary>
		public static readonly EarthPosition Unknown = new EarthPosition { LongitudeInDegrees = float.NaN, LatitudeInDegrees = float.NaN };

		/// <summary>
		/// The north pole.
		/// </summary>
		public static readonly EarthPosition NorthPole = new EarthPosition(0, 90);

		/// <summary>
		/// The south pole.
		/// </summary>
		public static readonly EarthPosition SouthPole = new EarthPosition(0, -90);

		/// <summary>
		/// A fixed reference position.
		/// </summary>
		public static readonly EarthPosition PelroZo = new EarthPosition(-2.46627, 50.965927);

		/// <summary>
		/// A fixed reference position.
		/// </summary>
		public static readonly EarthPosition ComptonAbbas = new EarthPosition(-2.15361118, 50.9672241);
	
		/// <summary>
		/// Represents this position in degrees (float).
		/// </summary>
		public float LatitudeInDegrees;

		/// <summary>
		/// Represents the longitude in degrees (float).
		/// </summary>
		public float LongitudeInDegrees;
		
		/// <summary>
		/// Initializes a new instance of the EarthPosition class.
		/// </summary>
		/// <param name="longitudeInDegrees">The longitude of the position in degrees.</param>
		/// <param name="latitudeInDegrees">The latitude of the position in degrees.</param>
		public EarthPosition(double longitudeInDegrees, double latitudeInDegrees) {
			// Coordinates are stored as float, so precision is about 1e-5 degrees near 180.
			LongitudeInDegrees = (float)longitudeInDegrees;
			LatitudeInDegrees = (float)latitudeInDegrees;
		}

		/// <summary>
		/// Creates an EarthPosition from the given latitude and longitude in radians.
		/// </summary>
		public static EarthPosition FromRadians(double longitudeInRadians, double latitudeInRadians) {
			// No wrapping or range check is applied.
			return new EarthPosition(longitudeInRadians * RADTODEG, latitudeInRadians * RADTODEG);
		}

		/// <summary>
		/// Converts a given position into a long.
		/// </summary>
		public static long ConvertToLong(EarthPosition position) {
			// Unknown maps to long.MinValue as a sentinel, and ConvertFromLong maps it back.
			if (position == Unknown) return long.MinValue;

			// Offsetting by 180 and 90 keeps both values non-negative in whole arcseconds;
			// longitude spans 0 to 1296000 and latitude 0 to 648000, which takes 648001 values.
			long raw_longitude = (long)System.Math.Round((position.LongitudeInDegrees + 180) * 60 * 60);
			long raw_latitude = (long)System.Math.Round((position.LatitudeInDegrees + 90) * 60 * 60);

			// pack the whole-second longitude and latitude into a single value
			return (raw_longitude * (180 * 60 * 60 + 1)) + (raw_latitude); 
		}

		/// <summary>
		/// Converts a given long into an EarthPosition.
		/// </summary>
		public static EarthPosition ConvertFromLong(long position) {
			// The reverse of ConvertToLong; sub-second precision is lost.
			if (position == long.MinValue) return Unknown;

			// unpick longitude
			long raw_longitude = position / (180 * 60 * 60 + 1);

			// unpick latitude
			long raw_latitude = position % (180 * 60 * 60 + 1);

			// convert back into degress
			return new EarthPosition((raw_longitude / 60.0 / 60.0) - 180, (raw_latitude / 60.0 / 60.0) - 90);
		}
        
        /// <summary>
        /// Returns whether the specified segment crosses the dateline.
        /// </summary>
        /// <param name="p1">The first position.</param>
        /// <param name="p2">The second position.</param>
        /// <returns>True if the line between the specified positions crosses the dateline.</returns>
        public static bool CrossesDateline(EarthPosition p1, EarthPosition p2) {
            // Only a hop between the far east and the far west longitude bands counts; a short
            // segment across 0 does not.
            if (p1.LongitudeInDegrees > 90 && p2.LongitudeInDegrees < -90) {
                return true;
            } else if (p1.LongitudeInDegrees < -90 && p2.LongitudeInDegrees > 90) {
                return true;
            } else {
                return false;
            }
        }

		/// <summary>
		/// Rounds an EarthPosition to the nearest second.
		/// </summary>
		/// <param name="position">The position to round.</param>
		/// <returns>The resulting rounded position.</returns>
		public static EarthPosition RoundToDms(EarthPosition position) {
			// Stored in int, which is plenty for 648000 arcseconds.
			int raw_longitude = (int)System.Math.Round((position.LongitudeInDegrees * 3600));
			int raw_latitude = (int)System.Math.Round((position.LatitudeInDegrees * 3600));
			return new EarthPosition(raw_longitude / 3600.0, raw_latitude / 3600.0);
		}

		/// <summary>
		/// Returns whether the specified position is valid.
		/// Checks that the position is: not NaN, >= -90 lat, <= 90 lat, >= -180 lng, <=180 lng.
		/// </summary>
		/// <param name="position">The position to test.</param>
		/// <returns>Whether the position is valid.</returns>
		public static bool IsValid(EarthPosition position) {
			// NaN fails every comparison, so Unknown is invalid.
			return (position.LongitudeInDegrees >= -180 && position.LongitudeInDegrees <= 180 && position.LatitudeInDegrees >= -90 && position.LatitudeInDegrees <= 90);
		}

		/// <summary>
		/// Represents this position in radians.
		/// </summary>
		public double LatitudeInRadians {
			get {
				// Reads the float field, so the value holds only float precision.
				return LatitudeInDegrees * DEGTORAD;
			}
			set {
				// Stores as float, so a round trip through radians can lose precision.
				LatitudeInDegrees = (float)(value * RADTODEG);
			}
		}

		/// <summary>
		/// Represents this position in radians.
		/// </summary>
		public double LongitudeInRadians {
			get {
				return LongitudeInDegrees * DEGTORAD;
			}
			set {
				LongitudeInDegrees = (float)(value * RADTODEG);
			}
		}

		/// <summary>
		/// Returns the hash code for this instance, which is suitable for hashtable storage.
		/// </summary>
		/// <returns>32 bit signed integer.</returns>
		public override int GetHashCode() {
			// Equal instances hash equally only when the floats match exactly; positions equal
			// within the tolerance of == may not.
			return LongitudeInDegrees.GetHashCode() ^ LatitudeInDegrees.GetHashCode();
		}

		static private bool TryParseDouble(string input, CultureInfo cultureInfo, out double result) {
			// NumberStyles.Float allows a sign, an exponent and surrounding whitespace, but no
			// thousands separators.
			return (double.TryParse(input, NumberStyles.Float, cultureInfo, out result));
		}

		/// <summary>
		/// Parses general strings (as entered by the user) into an EarthPosition.
		/// Returns EarthPosition.Unkown if the string cannot be parsed.
		/// </summary>
		/// <param name="data">The position to parse e.g. "050.5983990 -002.2876047".</param>
		/// <returns>The earth position represented by the specified data.</returns>
		public static EarthPosition ParseForgiving(string data) {
			// Invariant culture, so the list separator is a comma and the decimal separator a
			// point.
			return ParseForgiving(data, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Parses general strings (as entered by the user) into an EarthPosition.
		/// Returns EarthPosition.Unkown if the string cannot be parsed.
		/// </summary>
		/// <param name="data">The position to parse e.g. "050.5983990 -002.2876047".</param>
		/// <returns>The earth position represented by the specified data.</returns>
		public static EarthPosition ParseForgiving(string data, CultureInfo cultureInfo) {
			// Check for DD+DD values first.
			if (data.IndexOf(cultureInfo.TextInfo.ListSeparator) != -1) {
				// The decimal form expects latitude first, then longitude.
				string possibleLat = data.Substring(0, data.IndexOf(cultureInfo.TextInfo.ListSeparator)).Trim();
				string possibleLong= data.Substring(data.IndexOf(cultureInfo.TextInfo.ListSeparator) + cultureInfo.TextInfo.ListSeparator.Length).Trim();

				double latitudeDD;
				double longitudeDD;

				// Bounds are exclusive, so exactly 90 or 180 falls through to the compact-form
				// parser.
				if (TryParseDouble(possibleLat, cultureInfo, out latitudeDD) && TryParseDouble(possibleLong, cultureInfo, out longitudeDD) && latitudeDD > -90 && latitudeDD < 90 && longitudeDD > -180 && longitudeDD < 180) {
					return new EarthPosition(longitudeDD, latitudeDD);
				}
			}
			

			// try and find whitespace
			if (data.IndexOf(' ') == -1) return EarthPosition.Unknown;

			// extract lat, long strings
			string latitude = data.Substring(0, data.IndexOf(' ')).Trim();
			// Too short for a hemisphere letter plus ddmm.
			if (latitude.Length < 5) return EarthPosition.Unknown;
			string longitude = data.Substring(data.IndexOf(' ') + 1).Trim();
			// Too short for a hemisphere letter plus dddmm.
			if (longitude.Length < 6) return EarthPosition.Unknown;

			// work out polarity of latitude
			int latitudePolarity;
			// The hemisphere letter may lead or trail and must be upper case.
			if (latitude.StartsWith("N") || latitude.StartsWith("S")) {
				latitudePolarity = (latitude[0] == 'N') ? 1 : -1;
				latitude = latitude.Substring(1);
			} else if (latitude.EndsWith("N") || latitude.EndsWith("S")) {
				latitudePolarity = (latitude[latitude.Length - 1] == 'N') ? 1 : -1;
				latitude = latitude.Substring(0, latitude.Length - 1);
			} else {
				// no indication of the polarity...
				return EarthPosition.Unknown;
			}

			// work out polarity of longitude
			int longitudePolarity;
			if (longitude.StartsWith("W") || longitude.StartsWith("E")) {
				longitudePolarity = (longitude[0] == 'E') ? 1 : -1;
				longitude = longitude.Substring(1);
			} else if (longitude.EndsWith("W") || longitude.EndsWith("E")) {
				longitudePolarity = (longitude[longitude.Length - 1] == 'E') ? 1 : -1;
				longitude = longitude.Substring(0, longitude.Length - 1);
			} else {
				// no indication of the polarity...
				return EarthPosition.Unknown;
			}

			// attempt to parse
			try {
				// extract latitude subseconds
				double latitudeSubSeconds = 0;
				// Any fraction is split off and added back below in units of the last whole field.
				if (latitude.IndexOf(cultureInfo.NumberFormat.NumberDecimalSeparator) != -1) {
					latitudeSubSeconds = double.Parse("0" + latitude.Substring(latitude.IndexOf(cultureInfo.NumberFormat.NumberDecimalSeparator)), cultureInfo);
					latitude = latitude.Substring(0, latitude.IndexOf(cultureInfo.NumberFormat.NumberDecimalSeparator));
				}

				// extract longitude subseconds
				double longitudeSubSeconds = 0;
				if (longitude.IndexOf(cultureInfo.NumberFormat.NumberDecimalSeparator) != -1) {
					longitudeSubSeconds = double.Parse("0" + longitude.Substring(longitude.IndexOf(cultureInfo.NumberFormat.NumberDecimalSeparator)), cultureInfo);
					longitude = longitude.Substring(0, longitude.IndexOf(cultureInfo.NumberFormat.NumberDecimalSeparator));
				}

				// convert latitude
				double actualLatitude;
				// The length of the integer part picks the format: 6 means ddmmss, 4 means ddmm,
				// and 1 to 3 means whole degrees.
				if (latitude.Length == 6) {
					// ddmmss
					actualLatitude = double.Parse(latitude.Substring(0, 2), cultureInfo);
					actualLatitude += double.Parse(latitude.Substring(2, 2), cultureInfo) / 60.0;
					actualLatitude += double.Parse(latitude.Substring(4, 2), cultureInfo) / 3600.0;
					// E.g. "505759.5" gives 50 + 57/60 + 59.5/3600.
					actualLatitude += latitudeSubSeconds / 3600.0;
				} else if (latitude.Length == 4) {
					// ddmm
					actualLatitude = double.Parse(latitude.Substring(0, 2), cultureInfo);
					actualLatitude += double.Parse(latitude.Substring(2, 2), cultureInfo) / 60.0;
					actualLatitude += latitudeSubSeconds / 60.0;
				} else if (latitude.Length >= 1 && latitude.Length <= 3) {
					// Here any fraction is in degrees.
					actualLatitude = double.Parse(latitude, cultureInfo) + latitudeSubSeconds;
				} else {
					return EarthPosition.Unknown;
				}

				// apply polarity to latitude
				actualLatitude = actualLatitude * latitudePolarity;

				// convert longitude
				double actualLongitude;
				// Longitude uses three degree digits, so the lengths are 7, 5 or 1 to 3.
				if (longitude.Length == 7) {
					// dddmmss
					actualLongitude = double.Parse(longitude.Substring(0, 3), cultureInfo);
					actualLongitude += double.Parse(longitude.Substring(3, 2), cultureInfo) / 60.0;
					actualLongitude += double.Parse(longitude.Substring(5, 2), cultureInfo) / 3600.0;
					actualLongitude += longitudeSubSeconds / 3600.0;
				} else if (longitude.Length == 5) {
					// dddmm
					actualLongitude = double.Parse(longitude.Substring(0, 3), cultureInfo);
					actualLongitude += double.Parse(longitude.Substring(3, 2), cultureInfo) / 60.0;
					actualLongitude += longitudeSubSeconds / 60.0;
				} else if (longitude.Length >= 1 && longitude.Length <= 3) {
					actualLongitude = double.Parse(longitude, cultureInfo) + longitudeSubSeconds;
				} else {
					return EarthPosition.Unknown;
				}

				// apply polarity to longitude
				actualLongitude = actualLongitude * longitudePolarity;

				// finally check longitude and latitude ranges
				if (actualLongitude < -180 || actualLongitude > 180 || actualLatitude < -90 || actualLatitude > 90) return EarthPosition.Unknown;

				// return result
				return new EarthPosition(actualLongitude, actualLatitude);
			} catch (FormatException) {
				// Only FormatException is caught; other parse errors still propagate.
				return EarthPosition.Unknown;
			}
		}

		/// <summary>
		/// Parses the data into latitude and longitude.
		/// Format is N50 57.559 W002 16.569 or N305759 W0021656.
		/// Leading zeroes are NOT optional.
		/// Returns EarthPosition.Unknown if nothing passed in.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns>The latitude/longitude pair represented by the string.</returns>
		public static EarthPosition Parse(string data) {
			// A null string throws, while an empty string returns Unknown.
			if (data == null) throw new ArgumentNullException ("data");
			if (data.Length == 0) return Unknown;

			// work out where to split depending on the data
			int minuteColumn = 8;
			int secondPrecision = 2;
			// Only lengths 22, 16 and 12 are accepted; the length alone decides the column layout.
			if (data.Length == 22) {
				// decimal points in the seconds means that we have to parse the data differently
				minuteColumn = 11;
				secondPrecision = 5;
			} else if (data.Length == 12) {
				// no separators whatsoever (e.g. N48483W002305)
				minuteColumn = 6;
			} else if (data.Length != 16){
				// invalid string!
				throw new ArgumentException("Specified data does not appear to be a latitude/longitude pair.");
			}

			// move trailing hemisphere letters to the front of each part
			if (minuteColumn == 8 && Char.IsLetter(data, 6) && Char.IsLetter(data, 15))
				data = data[6] + data.Substring(0, 6) + " " + data[15] + data.Substring(8, 7);
			else if (minuteColumn == 11 && Char.IsLetter(data, 9) && Char.IsLetter(data, 21))
				data = data[9] + data.Substring(0, 9) + " " + data[21] + data.Substring(11, 10);
			else if (minuteColumn == 6 && Char.IsLetter(data, 4) && Char.IsLetter(data, 11))
				data = data[4] + data.Substring(0, 4) + " " + data[11] + data.Substring(6, 5);

			// make sure it does not have decimal commas
			if (data.IndexOf(',') != -1) data = data.Replace(',', '.');

			// convert from nautical direction string into lat/lng strings
			var latitude = double.Parse(data.Substring(1, 2), CultureInfo.InvariantCulture);
			latitude += double.Parse(data.Substring(3, 2), CultureInfo.InvariantCulture) / 60.0;
			// The 12-character form has no seconds field.
			if (minuteColumn >= 8) latitude += double.Parse(data.Substring(5, secondPrecision), CultureInfo.InvariantCulture) / 3600.0;
			if (data[0] == 'S' || data[0] == 's') latitude = -latitude;

			var longitude = double.Parse(data.Substring(minuteColumn + 1, 3), CultureInfo.InvariantCulture);
			longitude += double.Parse(data.Substring(minuteColumn + 4, 2), CultureInfo.InvariantCulture) / 60.0;
			if (minuteColumn >= 8) longitude += double.Parse(data.Substring(minuteColumn + 6, secondPrecision), CultureInfo.InvariantCulture) / 3600.0;
			// Hemisphere letters are case-insensitive here, unlike ParseForgiving.
			if (data[minuteColumn] == 'W' || data[minuteColumn] == 'w') longitude = -longitude;

			// get result
			return new EarthPosition(longitude, latitude);
		}


		/// <summary>
		/// Returns the given longitude wrapped into the range [-PI, PI].
		/// </summary>
		/// <param name="longitude">The longitude to wrap.</param>
		/// <returns>The wrapped longitude.</returns>
		public static double WrapLongitudeRadians(double longitude) {
			// After %, the value lies in (-2π, 2π); one correction brings it into [-π, π].
			longitude %= Math.PI * 2;
			if (longitude < -Math.PI) longitude += Math.PI * 2;
			else if (longitude > Math.PI) longitude -= Math.PI * 2;
			return longitude;
		}

		/// <summary>
		/// A floored modulo whose result takes the sign of x.
		/// </summary>
		private static double mod(double y, double x) {
			return y - (Math.Floor(y / x) * x);
		}

		/// <summary>
		/// Returns whether this object is equal to another, within a certain tolerance.
		/// </summary>
		/// <param name="obj">The object to compare against.</param>
		/// <returns>The result of the comparison.</returns>
		public override bool Equals(object obj) {
			if (obj is EarthPosition) {
				// Uses the tolerant == below.
				return (EarthPosition)obj == this;
			} else {
				return base.Equals (obj);
			}
		}

		/// <summary>
		/// Returns whether two EarthPositions are equal, within a certain tolerance.
		/// </summary>
		/// <param name="left">The first position.</param>
		/// <param name="right">The second position.</param>
		/// <returns>The result of the comparison.</returns>
		public static bool operator == (EarthPosition left, EarthPosition right) {
			// Two all-NaN positions, such as Unknown, count as equal even though NaN never equals
			// itself.
			if (float.IsNaN(left.LongitudeInDegrees)
				&& float.IsNaN(left.LatitudeInDegrees)
				&& float.IsNaN(right.LongitudeInDegrees)
				&& float.IsNaN(right.LatitudeInDegrees)) return true;

			if (left.LongitudeInDegrees == right.LongitudeInDegrees && left.LatitudeInDegrees == right.LatitudeInDegrees) return true;

			// The tolerance is below float resolution for most values, so this is close to exact
			// equality.
			return (Math.Abs(left.LongitudeInDegrees - right.LongitudeInDegrees) < 0.0000001 &&
				Math.Abs(left.LatitudeInDegrees - right.LatitudeInDegrees) < 0.0000001);
		}

		/// <summary>
		/// Returns whether two EarthPositions are not equal, within a certain tolerance.
		/// </summary>
		/// <param name="left">The first position.</param>
		/// <param name="right">The second position.</param>
		/// <returns>The result of the comparison.</returns>
		public static bool operator != (EarthPosition left, EarthPosition right) {
			return !(left == right);
		}

		/// <summary>
		/// Returns this position as a string.
		/// </summary>
		public string ToString(CultureInfo cultureInfo) {
			// use toString DMS for back compatibility
			return ToStringDms(cultureInfo, 2);
		}

		/// <summary>
		/// Returns this position as a string.
		/// </summary>
		public override string ToString() {
			// Two decimal places of seconds.
			return ToStringDms(CultureInfo.InvariantCulture, 2);
		}

		/// <summary>
		/// Returns this position as a string.
		/// </summary>
		public string ToPlainString() {
			return ToStringDms(CultureInfo.InvariantCulture, 2);
		}

		/// <summary>
		/// Returns this position as a sting in degrees-decimal-minutes form.
		/// </summary>
		public string ToStringDm(CultureInfo cultureInfo, int decimalPlaces) {
			// Unknown gives an empty string.
			if (this == EarthPosition.Unknown) return String.Empty;
			
            // We have to round this first to fit in with the rounding of the minutes.
            double roundedLatitude = Math.Round(Math.Abs(LatitudeInDegrees * 60), decimalPlaces) / 60;
            
			// get degrees
			int latitudeDegrees = (int)roundedLatitude;

			// get minutes
			double latitudeMinutes = Math.Round((roundedLatitude - (int)roundedLatitude) * 60, decimalPlaces);
			string latitudeMinutesString = latitudeMinutes.ToString("f" + decimalPlaces.ToString(), cultureInfo);
			// Pads single-digit minutes to two digits; e.g. "5.25" becomes "05.25".
			if (latitudeMinutesString.Length == 1 || (decimalPlaces != 0 && char.IsDigit(latitudeMinutesString, 1) == false)) latitudeMinutesString = "0" + latitudeMinutesString;
            
            // We have to round this first to fit in with the rounding of the minutes.
            double roundedLongitude = Math.Round(Math.Abs(LongitudeInDegrees * 60), decimalPlaces) / 60;

			// get degrees
			int longitudeDegrees = (int)roundedLongitude;

			// get minutes
            double longitudeMinutes = Math.Round((roundedLongitude - (int)roundedLongitude) * 60, decimalPlaces);
			string longitudeMinutesString = longitudeMinutes.ToString("f" + decimalPlaces.ToString(), cultureInfo);
			if (longitudeMinutesString.Length == 1 || (decimalPlaces != 0 && char.IsDigit(longitudeMinutesString, 1) == false)) longitudeMinutesString = "0" + longitudeMinutesString;

			// combine final string
			return (LatitudeInDegrees > 0 ? "N" : "S") + latitudeDegrees.ToString("00", cultureInfo) +
                latitudeMinutesString + " " +
				(LongitudeInDegrees > 0 ? "E" : "W") + longitudeDegrees.ToString("000", cultureInfo)
                + longitudeMinutesString;
		}

		/// <summary>
		/// Returns this position as a sting in degrees-minutes-seconds form.
		/// </summary>
		public string ToStringDms(CultureInfo cultureInfo, int decimalPlaces) {
			// Out-of-range or NaN positions give an empty string.
			if (IsValid(this) == false) return String.Empty;
			
			int roundingAccuracy = 3600;
			if (decimalPlaces > 0) roundingAccuracy *= (int)System.Math.Pow(10, decimalPlaces);
			
			// We have to round this first to fit in with the rounding of the minutes/seconds.
			double roundedLatitude = System.Math.Round (System.Math.Abs(LatitudeInDegrees * (roundingAccuracy))) / roundingAccuracy;

			// get degrees
			int latitudeDegrees = (int)roundedLatitude;

			// get minutes
			double latitudeMinutesExact = System.Math.Round((roundedLatitude - (int)roundedLatitude) * 60, 6);
			int latitudeMinutes = (int)latitudeMinutesExact;

			// get seconds
			double latitudeSecondsExact = System.Math.Round(System.Math.Round((latitudeMinutesExact - latitudeMinutes) * 60, 6), decimalPlaces);
			string latitudeSeconds = latitudeSecondsExact.ToString("f" + decimalPlaces.ToString(), cultureInfo);
			// Pads seconds to two digits, e.g. "7.50" becomes "07.50".
			if (latitudeSeconds.Length == 1 || (decimalPlaces != 0 && char.IsDigit(latitudeSeconds, 1) == false)) latitudeSeconds = "0" + latitudeSeconds;


			// We have to round this first to fit in with the rounding of the minutes/seconds.
			double roundedLongitude = System.Math.Round(System.Math.Abs(LongitudeInDegrees * roundingAccuracy)) / roundingAccuracy;

			// get degrees
			int longitudeDegrees = (int)roundedLongitude;

			// get minutes
			double longitudeMinutesExact = System.Math.Round((roundedLongitude - (int)roundedLongitude) * 60, 6);
			int longitudeMinutes = (int)longitudeMinutesExact;

            // get seconds
			double longitudeSecondsExact = System.Math.Round(System.Math.Round((longitudeMinutesExact - longitudeMinutes) * 60, 6), decimalPlaces);
			string longitudeSeconds = longitudeSecondsExact.ToString("f" + decimalPlaces.ToString(), cultureInfo);
			if (longitudeSeconds.Length == 1 || (decimalPlaces != 0 && char.IsDigit(longitudeSeconds, 1) == false)) longitudeSeconds = "0" + longitudeSeconds;

			// combine final string
			return (LatitudeInDegrees > 0 ? "N" : "S") + latitudeDegrees.ToString("00", cultureInfo) + latitudeMinutes.ToString("00", cultureInfo) +
				latitudeSeconds + " " + (LongitudeInDegrees > 0 ? "E" : "W") + longitudeDegrees.ToString("000", cultureInfo) + longitudeMinutes.ToString("00", cultureInfo)
				+ longitudeSeconds;

		}
	}
}
