using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Garvelix.Aviation;
using Garvelix.Mapping;
using Garvelix.PelroZo.UI;

namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// A vertical level typed as a kind (surface, sea level, height, altitude, flight level,
	/// unlimited or not given) in a combo box and a value in feet in an Int32TextBox; and enum
	/// values listed once each, by their friendly names.
	/// </summary>
	internal static class LevelFields
	{
		private const int NotGiven = 0, Surface = 1, SeaLevel = 2, Height = 3, Altitude = 4, FlightLevel = 5, Unlimited = 6;

		// ---------------------------------------------------------------------
		/// <summary>
		/// Fills the kind box and keeps the value box enabled only for the kinds with a value.
		/// </summary>
		public static void Prepare(ComboBox kind, Int32TextBox value)
		{
			kind.DropDownStyle = ComboBoxStyle.DropDownList;
			kind.Items.AddRange(new object[] { "Not given", "Surface", "Sea level", "Height (ft AGL)", "Altitude (ft AMSL)", "Flight level (ft)", "Unlimited" });
			kind.SelectedIndexChanged += delegate { value.Enabled = kind.SelectedIndex >= Height && kind.SelectedIndex <= FlightLevel; };
			kind.SelectedIndex = Surface;
		}

		// ---------------------------------------------------------------------
		public static void Show(ComboBox kind, Int32TextBox value, VerticalPosition level)
		{
			value.Text = string.Empty;
			if (level == VerticalPosition.Invalid)
				kind.SelectedIndex = NotGiven;
			else if (level == VerticalPosition.Unlimited)
				kind.SelectedIndex = Unlimited;
			else if (level == VerticalPosition.Surface)
				kind.SelectedIndex = Surface;
			else if (level == VerticalPosition.SeaLevel)
				kind.SelectedIndex = SeaLevel;
			else
			{
				kind.SelectedIndex = level.Type == VerticalPositionType.Height ? Height : level.Type == VerticalPositionType.Altitude ? Altitude : FlightLevel;
				value.Value = level.Value;
			}
		}

		// ---------------------------------------------------------------------
		/// <summary>
		/// False when the kind needs a value and the value box holds no whole number.
		/// </summary>
		public static bool TryRead(ComboBox kind, Int32TextBox value, out VerticalPosition level)
		{
			level = VerticalPosition.Invalid;
			switch (kind.SelectedIndex)
			{
				case Surface: level = VerticalPosition.Surface; return true;
				case SeaLevel: level = VerticalPosition.SeaLevel; return true;
				case Unlimited: level = VerticalPosition.Unlimited; return true;
				case Height:
				case Altitude:
				case FlightLevel:
					if (value.Value == int.MinValue)
						return false;
					VerticalPositionType type = kind.SelectedIndex == Height ? VerticalPositionType.Height : kind.SelectedIndex == Altitude ? VerticalPositionType.Altitude : VerticalPositionType.FlightLevel;
					level = new VerticalPosition(type, value.Value);
					return true;
				default:
					return true;
			}
		}

		// ---------------------------------------------------------------------
		/// <summary>
		/// Fills a drop-down list with each value of the enum once (aliases share a value), shown
		/// by its friendly name.
		/// </summary>
		public static void FillEnum(ComboBox combo, Type enumType)
		{
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			List<object> values = new List<object>();
			foreach (object value in Enum.GetValues(enumType))
			{
				if (!values.Contains(value))
					values.Add(value);
			}
			combo.Items.AddRange(values.ToArray());
			combo.FormattingEnabled = true;
			combo.Format += delegate (object sender, ListControlConvertEventArgs e) { e.Value = Obstruction.GetFriendlyEnum(enumType, e.ListItem); };
			combo.SelectedIndex = 0;
		}
	}
}
