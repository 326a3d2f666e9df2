using System.Collections.Generic;

namespace Garvelix.Aviation.Loaders
{
	/// <summary>
	/// State shared by the loaders while one set of chart data is read: the binary loaders
	/// share equal strings (names, identifiers, airfield references) through it, so the many
	/// points of a chart do not each hold their own copy.
	/// </summary>
	public class ChartLoadingEnvironment
	{
		readonly Dictionary<string, string> strings = new Dictionary<string, string>();

		internal string Share(string value)
		{
			string shared;
			if (strings.TryGetValue(value, out shared))
				return shared;
			strings.Add(value, value);
			return value;
		}
	}
}
