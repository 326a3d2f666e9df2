using System;
using System.Collections.Generic;

namespace Garvelix.Mapping {
	/// <summary>
	/// Represents a single entity in the world.
	/// </summary>
	[Serializable]
	public abstract class Entity : IDescriptiveEntity {
		/// <summary>
		/// Returns whether this entity ought to be culled from the specified view.
		/// </summary>
		/// <param name="clippingRegion">The region in which results are required.</param>
		/// <param name="scale">The zoom factor being utilized - larger numbers mean more zoomed out.</param>
		/// <param name="smallestDetailSizePixels">The smallest 'detail', in pixels, to still include an entity.  Above this size, no entities will be culled.</param>
		/// <param name="smallestDetailSizeNm">The smallest 'detail', in nautical miles, to still include an entity.  Above this size, no entities will be culled.</param>
		/// <returns>Whether the entity should be culled.</returns>
		public abstract bool ShouldCull(SphereRegion clippingRegion, double scale, float smallestDetailSizePixels, float smallestDetailSizeNm);

		/// <summary>
		/// Returns whether any part of this entity is inside the specified region.
		/// Does not consider scale or other factors - these are taken into account elsewhere.
		/// </summary>
		/// <param name="clippingRegion">The region in which results are required.</param>
		public abstract bool IsInside(SphereRegion clippingRegion);

		/// <summary>
		/// Returns this entity as a string.
		/// </summary>
		/// <returns>This entity as a string.</returns>
		public override string ToString() {
			return ToString(EntityInformationFormattingType.MultipleLine, null);
		}

		/// <summary>
		/// Returns this entity as a string.
		/// </summary>
		/// <param name="formatting">The formatting type with which to retrieve the string.</param>
		/// <returns>This entity as a string.</returns>
		public string ToString(EntityInformationFormattingType formatting) {
			return ToString(formatting, null);
        }

		/// <summary>
		/// Returns this entity as a string.
		/// </summary>
		/// <param name="formatting">The formatting type with which to retrieve the string.</param>
		/// <param name="serviceProvider">The object that provides services.</param>
		/// <returns>This entity as a string.</returns>
		public string ToString(EntityInformationFormattingType formatting, object serviceProvider) {
			// retrieve all information
			var information = new List<KeyValuePair<string, string>>();
			// Subclasses fill the list in GetInformation.
			GetInformation(information, serviceProvider);

			// NameOnly returns only the name; the other formats add the key/value information.
			return GetDescription(GetNameForDisplay(), information, formatting);
		}

		/// <summary>
		/// Returns the geometry for the specified entity, or null if not required.
		/// </summary>
		/// <param name="entity">The entity to interrogate for geometry.</param>
		/// <returns>The geometry from the entity, or null if not relevant.</returns>
		public static Geometry GetGeometry(Entity entity) {
			// Geometry entities return their own object, while spot entities get a new
			// PositionGeometry on each call; anything else gives null.
			GeometryEntity geometryEntity = entity as GeometryEntity;
			if (geometryEntity != null) return geometryEntity.Geometry;

			SpotEntity spotEntity = entity as SpotEntity;
			if (spotEntity != null) return new PositionGeometry(spotEntity.Position);

			return null;
		}
		
		/// <summary>
		/// Builds the specified name into a properly formatted string, given the passed information.
		/// </summary>
		/// <param name="name">The name of the object.</param>
		/// <param name="information">The list of information about the object.</param>
		/// <param name="formatting">The formatting type to use.</param>
		/// <returns>The resultant string.</returns>
		public static string GetDescription(string name, List<KeyValuePair<string, string>> information, EntityInformationFormattingType formatting) {
			string result = name;

			// check result for data
			if (formatting == EntityInformationFormattingType.NameOnly) return result;

			// add extra info
			if (information.Count != 0) {
				// SingleLine gives "Name (Key: Value, ...)", and MultipleLine puts each entry on
				// its own CRLF line.
				if (formatting == EntityInformationFormattingType.SingleLine) result += " (";
				for (int i = 0; i < information.Count; i++) {
					if (i > 0 && formatting == EntityInformationFormattingType.SingleLine) result += ", ";
					else if (formatting == EntityInformationFormattingType.MultipleLine) result += "\r\n";

					// An empty key writes the value with no "Key: " prefix.
					if (information[i].Key.Length != 0) result = result + information[i].Key + ": ";
					result += information[i].Value;
				}

				if (formatting == EntityInformationFormattingType.SingleLine) result += ")";
			}

			return result;
		}

		/// <summary>
		/// Returns a list of information about this item.
		/// </summary>
		/// <param name="serviceProvider">The object that provides services.</param>
		/// <returns>A list of additional information.</returns>
		public List<KeyValuePair<string, string>> GetInformation(object serviceProvider) {
			List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
			GetInformation(result, serviceProvider);
			return result;
        }

		/// <summary>
		/// Called when getting a string of information about this item.
		/// </summary>
		/// <param name="information">The list to fill with additional information.</param>
		/// <param name="serviceProvider">The object that provides services.</param>
		protected virtual void GetInformation(List<KeyValuePair<string, string>> information, object serviceProvider) {
		}

		/// <summary>
		/// Returns the name of the entity.  Could be an empty string.
		/// </summary>
		public virtual string Name { get { return string.Empty; } }

		/// <summary>
		/// Returns the name used in the entity information.
		/// </summary>
		public virtual string GetNameForDisplay() {
			// Subclasses can show a display name different from Name.
			return Name;
		}

		/// <summary>
		/// Returns which map layer this entity should be rendered on.
		/// </summary>
		public virtual int MapLayer { get { return 15; } }
	}
}
