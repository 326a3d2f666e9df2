using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// A business on the aerodrome, such as a café or a flying school. Its text holds the name,
	/// website, telephone and email on one line each (see CreateText).
	/// </summary>
	public class AirfieldBusiness : AirfieldSpotEntity, IAirfieldDetailText
	{
		readonly AirfieldBusinessType businessType;
		readonly string text;

		public AirfieldBusiness(EarthPosition position, AirfieldBusinessType businessType, string text) : base(position, AirfieldSpotEntityType.Business)
		{
			this.businessType = businessType;
			this.text = text ?? string.Empty;
		}

		public AirfieldBusinessType BusinessType => this.businessType;

		public string Text => this.text;

		/// <summary>
		/// Puts the four details on lines of their own, in the order name, website, telephone,
		/// email, so that line n always holds the same detail; empty lines at the end are dropped.
		/// </summary>
		public static string CreateText(string name, string website, string telephone, string email)
		{
			return string.Join("\n", new string[] { name ?? string.Empty, website ?? string.Empty, telephone ?? string.Empty, email ?? string.Empty }).TrimEnd('\n');
		}
	}
}
