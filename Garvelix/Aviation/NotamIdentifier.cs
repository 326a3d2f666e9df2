using System.Globalization;

namespace Garvelix.Aviation
{
	/// <summary>Names one NOTAM: series letter, number and year, as in "A1234/24".</summary>
	public struct NotamIdentifier
	{
		public NotamIdentifier(char series, int number, int year)
		{
			Series = series;
			Number = number;
			Year = year;
		}

		public char Series { get; }

		public int Number { get; }

		/// <summary>The full year, e.g. 2024.</summary>
		public int Year { get; }

		/// <summary>Gives the usual form, e.g. "A1234/24".</summary>
		public override string ToString()
		{
			return Series + Number.ToString("0000", CultureInfo.InvariantCulture) + "/" + (Year % 100).ToString("00", CultureInfo.InvariantCulture);
		}

		/// <summary>Gives a form safe in a file name or URL path, e.g. "A1234-24".</summary>
		public string ToSerializedString()
		{
			return ToString().Replace('/', '-');
		}
	}
}
