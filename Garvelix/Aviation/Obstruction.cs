using System;
using System.Reflection;
using System.Text;
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>A man-made obstruction to flight, such as a mast or a wind sock.</summary>
	public class Obstruction : SpotEntity
	{
		readonly ObstructionType type;
		readonly int altitudeFeet;
		readonly int heightFeet;
		readonly bool isConnected;
		readonly ObstructionLit lit;

		/// <param name="altitudeFeet">Elevation of the top above mean sea level.</param>
		/// <param name="heightFeet">Height of the top above the ground.</param>
		/// <param name="isConnected">Whether the obstruction is linked (e.g. by a cable) to the next obstruction in its list.</param>
		public Obstruction(EarthPosition position, ObstructionType type, int altitudeFeet, int heightFeet, bool isConnected, ObstructionLit lit) : base(position)
		{
			this.type = type;
			this.altitudeFeet = altitudeFeet;
			this.heightFeet = heightFeet;
			this.isConnected = isConnected;
			this.lit = lit;
		}

		public ObstructionType Type => this.type;

		public int AltitudeFeet => this.altitudeFeet;

		public int HeightFeet => this.heightFeet;

		/// <summary>Whether this obstruction is linked to the next obstruction in its list.</summary>
		public bool IsConnected => this.isConnected;

		public ObstructionLit Lit => this.lit;

		public string FriendlyType => GetFriendlyEnum(typeof(ObstructionType), this.type);

		/// <summary>
		/// Turns the PascalCase name of an enum value into words ("LitNighttime" gives
		/// "Lit Nighttime"; runs of capitals such as "NOTAM" stay together). Where several names
		/// share the value, the first declared is used; a value with no name gives its number.
		/// </summary>
		public static string GetFriendlyEnum(Type enumType, object value)
		{
			string name = null;
			object raw = Convert.ChangeType(value, Enum.GetUnderlyingType(enumType));
			foreach(FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if(field.GetRawConstantValue().Equals(raw))
				{
					name = field.Name;
					break;
				}
			}
			if(name == null)
				return Enum.Format(enumType, value, "G");

			StringBuilder text = new StringBuilder(name.Length + 8);
			for(int i = 0; i < name.Length; i++)
			{
				char c = name[i];
				if(i > 0 && char.IsUpper(c) && (char.IsLower(name[i - 1]) || char.IsDigit(name[i - 1]) || (i + 1 < name.Length && char.IsUpper(name[i - 1]) && char.IsLower(name[i + 1]))))
					text.Append(' ');
				text.Append(c);
			}
			return text.ToString();
		}
	}
}
