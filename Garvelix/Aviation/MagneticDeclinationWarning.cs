using System;

namespace Garvelix.Aviation
{
	/// <summary>What makes a declination from <see cref="MagneticDeclination"/> doubtful.</summary>
	[Flags]
	public enum MagneticDeclinationWarning
	{
		None = 0,
		/// <summary>The date lies outside the five years the model is valid for.</summary>
		DateOutOfRange = 1,
		/// <summary>
		/// The horizontal field is under 2000 nT (the model's blackout zone round the magnetic
		/// poles), where a compass is unreliable and the declination changes fast.
		/// </summary>
		NearMagneticPole = 2,
	}
}
