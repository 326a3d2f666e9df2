namespace Garvelix.Mapping {
	/// <summary>
	/// A vertical level: a height above the ground, an altitude above sea level or a flight
	/// level, with its value in feet (a flight level's value is its pressure altitude, so FL50
	/// is 5000).
	/// </summary>
	public struct VerticalPosition {
		/// <summary>
		/// No level given.
		/// </summary>
		public static readonly VerticalPosition Invalid = new VerticalPosition(VerticalPositionType.Height, int.MinValue);

		/// <summary>
		/// No upper limit.
		/// </summary>
		public static readonly VerticalPosition Unlimited = new VerticalPosition(VerticalPositionType.FlightLevel, int.MaxValue);

		/// <summary>
		/// The ground: a height of 0.
		/// </summary>
		public static readonly VerticalPosition Surface = new VerticalPosition(VerticalPositionType.Height, 0);

		/// <summary>
		/// Sea level: an altitude of 0.
		/// </summary>
		public static readonly VerticalPosition SeaLevel = new VerticalPosition(VerticalPositionType.Altitude, 0);

		private VerticalPositionType type;
		private int value;

		/// <summary>
		/// Initializes a new instance of the VerticalPosition struct.
		/// </summary>
		/// <param name="type">What the value is measured from.</param>
		/// <param name="value">The value in feet.</param>
		public VerticalPosition(VerticalPositionType type, int value) {
			this.type = type;
			this.value = value;
		}

		/// <summary>
		/// Returns an altitude above sea level.
		/// </summary>
		/// <param name="feet">The altitude in feet.</param>
		public static VerticalPosition Altitude(int feet) {
			return new VerticalPosition(VerticalPositionType.Altitude, feet);
		}

		/// <summary>
		/// What the value is measured from.
		/// </summary>
		public VerticalPositionType Type {
			get { return type; }
		}

		/// <summary>
		/// The value in feet.
		/// </summary>
		public int Value {
			get { return value; }
		}

		/// <summary>
		/// Returns the level as an altitude in feet above sea level: a height is added to the
		/// ground's elevation, and a flight level is taken at its pressure altitude. Unlimited and
		/// Invalid keep their extreme values.
		/// </summary>
		/// <param name="groundFt">The elevation of the ground in feet.</param>
		public int GetAltitude(int groundFt = 0) {
			if (type == VerticalPositionType.Height && this != Invalid) return value + groundFt;
			return value;
		}

		/// <summary>
		/// Returns the level in the form the level text boxes read back: "1500 AAL" for a height,
		/// "1500 MSL" for an altitude, "FL50" for a flight level, and an empty string for Invalid.
		/// </summary>
		public string ToPlainString() {
			if (this == Invalid) return string.Empty;
			if (this == Unlimited) return "UNL";
			switch (type) {
				case VerticalPositionType.Height: return value + " AAL";
				case VerticalPositionType.Altitude: return value + " MSL";
				default: return "FL" + value / 100;
			}
		}

		/// <summary>
		/// Returns the level as text, e.g. "SFC", "1500ft AGL", "3000ft AMSL", "FL50" or "UNL".
		/// </summary>
		public override string ToString() {
			if (this == Invalid) return string.Empty;
			if (this == Unlimited) return "UNL";
			if (this == Surface) return "SFC";
			if (this == SeaLevel) return "MSL";
			switch (type) {
				case VerticalPositionType.Height: return value + "ft AGL";
				case VerticalPositionType.Altitude: return value + "ft AMSL";
				default: return "FL" + value / 100;
			}
		}

		public static bool operator ==(VerticalPosition left, VerticalPosition right) {
			return left.type == right.type && left.value == right.value;
		}

		public static bool operator !=(VerticalPosition left, VerticalPosition right) {
			return !(left == right);
		}

		public override bool Equals(object obj) {
			return obj is VerticalPosition && this == (VerticalPosition)obj;
		}

		public override int GetHashCode() {
			return value ^ ((int)type << 29);
		}
	}
}
