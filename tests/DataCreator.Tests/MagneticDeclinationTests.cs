using System;
using Garvelix.Aviation;
using Xunit;

namespace DataCreator.Tests
{
	public class MagneticDeclinationTests
	{
		// Reference values from WMM2025 as computed by the npm packages magvar 2.2.0 and
		// geomagnetism 0.2.0 (both agree to 0.01 degree).
		[Theory]
		[InlineData(2026, 1, 1, 51.5f, -0.1f, 0f, 1.09)]			// London, 2026.0, sea level
		[InlineData(2028, 7, 2, -33.9f, 151.2f, 10000f, 12.87)]	// Sydney, 2028.5, 10000 ft (3.048 km)
		public void DeclinationMatchesWorldMagneticModel(int year, int month, int day, float latitude, float longitude, float altitudeFeet, double expected)
		{
			MagneticDeclinationWarning warning;
			float declination = new MagneticDeclination().CalculateDeclination(new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Utc), latitude, longitude, altitudeFeet, out warning);
			Assert.Equal(expected, declination, 0.05);
			Assert.Equal(MagneticDeclinationWarning.None, warning);
		}

		[Fact]
		public void DateOutsideModelIsWarned()
		{
			MagneticDeclinationWarning warning;
			new MagneticDeclination().CalculateDeclination(new DateTime(2031, 6, 1, 0, 0, 0, DateTimeKind.Utc), 51.5f, -0.1f, 0f, out warning);
			Assert.Equal(MagneticDeclinationWarning.DateOutOfRange, warning);
		}

		[Fact]
		public void BlackoutZoneNearMagneticPoleIsWarned()
		{
			// magvar: horizontal field 509 nT at 86N 160E in 2027.0, under the 2000 nT limit.
			MagneticDeclinationWarning warning;
			float declination = new MagneticDeclination().CalculateDeclination(new DateTime(2027, 1, 1, 0, 0, 0, DateTimeKind.Utc), 86f, 160f, 0f, out warning);
			Assert.Equal(MagneticDeclinationWarning.NearMagneticPole, warning);
			Assert.Equal(-68.58, declination, 0.05);
		}
	}
}
