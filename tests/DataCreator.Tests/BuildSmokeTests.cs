using Garvelix.Mapping;
using Xunit;

namespace DataCreator.Tests
{
	// Temporary: keeps the build and test run alive until the first library part joins.
	public class BuildSmokeTests
	{
		[Fact]
		public void PositionParsesFromDegrees()
		{
			Assert.True(EarthPosition.IsValid(new EarthPosition(-1.25, 51.5)));
		}
	}
}
