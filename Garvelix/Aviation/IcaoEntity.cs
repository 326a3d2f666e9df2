using System;
using System.Collections.Generic;

namespace Garvelix.Aviation
{
	/// <summary>
	/// A four-character ICAO location indicator, such as "EGLL". Each indicator has one shared
	/// instance, so instances can be compared by reference.
	/// </summary>
	public class IcaoEntity
	{
		static readonly Dictionary<string, IcaoEntity> entities = new Dictionary<string, IcaoEntity>(StringComparer.Ordinal);

		readonly string identifier;

		IcaoEntity(string identifier)
		{
			this.identifier = identifier;
		}

		/// <summary>The indicator in upper case.</summary>
		public string Identifier => this.identifier;

		/// <summary>
		/// Whether the text is exactly four ASCII letters or digits, in either case.
		/// </summary>
		public static bool IsValidIdentifier(string identifier)
		{
			if(identifier == null || identifier.Length != 4)
				return false;

			foreach(char c in identifier)
			{
				if(!((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9')))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Returns the shared instance for the indicator (case is ignored).
		/// </summary>
		/// <exception cref="ArgumentException">If the identifier is not valid.</exception>
		public static IcaoEntity GetIcaoEntity(string identifier)
		{
			if(!IsValidIdentifier(identifier))
				throw new ArgumentException("identifier");

			string key = identifier.ToUpperInvariant();
			lock(entities)
			{
				IcaoEntity entity;
				if(!entities.TryGetValue(key, out entity))
				{
					entity = new IcaoEntity(key);
					entities.Add(key, entity);
				}
				return entity;
			}
		}
	}
}
