using System.Collections.Generic;

namespace Garvelix.Aviation
{
	/// <summary>
	/// One entry of an aerodrome's contact field (telephone, website or email), which holds a
	/// comma-separated list.
	/// </summary>
	public class AirfieldContact
	{
		readonly string contact;

		public AirfieldContact(string contact)
		{
			this.contact = contact;
		}

		/// <summary>The entry, without surrounding spaces.</summary>
		public string Contact => this.contact;

		/// <summary>
		/// Splits a contact field at its commas; empty entries are left out, so an empty field
		/// gives no contacts.
		/// </summary>
		public static IEnumerable<AirfieldContact> ParseContactList(string contacts)
		{
			List<AirfieldContact> result = new List<AirfieldContact>();
			if(contacts == null)
				return result;

			foreach(string part in contacts.Split(','))
			{
				string trimmed = part.Trim();
				if(trimmed.Length != 0)
					result.Add(new AirfieldContact(trimmed));
			}

			return result;
		}
	}
}
