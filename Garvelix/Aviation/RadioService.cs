using System;
using System.Globalization;

namespace Garvelix.Aviation
{
	/// <summary>
	/// Shared handling of radio frequencies.
	/// </summary>
	public static class RadioService
	{
		/// <summary>
		/// Frequencies below this (LF/MF/HF, e.g. NDBs) are shown in kHz, the others in MHz.
		/// </summary>
		const double KilohertzBelowMhz = 30.0;

		/// <summary>
		/// Formats a frequency given in MHz the way charts show it: VHF and above in MHz with
		/// three decimals ("123.450"), lower frequencies in kHz with a decimal only when needed
		/// ("350", "415.5"). With units, " MHz" or " kHz" follows.
		/// </summary>
		public static string FormatFrequency(double frequencyMhz, bool includeUnits)
		{
			if(frequencyMhz < KilohertzBelowMhz)
			{
				// Rounding first keeps binary noise (0.4155 MHz is 415.49999... kHz) out of the text.
				string khz = Math.Round(frequencyMhz * 1000.0, 3).ToString("0.###", CultureInfo.InvariantCulture);
				return includeUnits ? khz + " kHz" : khz;
			}

			string mhz = Math.Round(frequencyMhz, 3).ToString("0.000", CultureInfo.InvariantCulture);
			return includeUnits ? mhz + " MHz" : mhz;
		}
	}
}
