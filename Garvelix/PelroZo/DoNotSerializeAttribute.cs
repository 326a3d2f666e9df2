using System;

namespace Garvelix.PelroZo
{
	/// <summary>
	/// Indicates that the target member should not be serialized.
	/// </summary>
	internal class DoNotSerializeAttribute : Attribute
	{
		/// <summary>
		/// Marker only; it carries no data.
		/// </summary>
		public DoNotSerializeAttribute()
		{
		}
	}
}
