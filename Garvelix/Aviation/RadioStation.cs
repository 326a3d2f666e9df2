namespace Garvelix.Aviation
{
	/// <summary>
	/// A radio service offered on one frequency, such as an aerodrome's tower or an airspace's
	/// listening frequency.
	/// </summary>
	public class RadioStation
	{
		string designation = string.Empty;
		string callsign;
		string qualifier = string.Empty;

		/// <param name="callsign">The name the station answers to, e.g. "London Approach".</param>
		/// <param name="frequencyMhz">The frequency in MHz.</param>
		public RadioStation(string callsign, double frequencyMhz)
		{
			this.callsign = callsign ?? string.Empty;
			FrequencyMhz = frequencyMhz;
		}

		/// <summary>
		/// The kind of service, e.g. "TWR", "APP" or "ATIS"; empty when not given.
		/// </summary>
		public string Designation
		{
			get => this.designation;
			set => this.designation = value ?? string.Empty;
		}

		public string Callsign
		{
			get => this.callsign;
			set => this.callsign = value ?? string.Empty;
		}

		/// <summary>
		/// Tells apart two stations of the same service, e.g. "Arrivals" and "Departures"; empty
		/// when not needed.
		/// </summary>
		public string Qualifier
		{
			get => this.qualifier;
			set => this.qualifier = value ?? string.Empty;
		}

		/// <summary>The frequency in MHz (an NDB's kHz divided by 1000).</summary>
		public double FrequencyMhz { get; set; }
	}
}
