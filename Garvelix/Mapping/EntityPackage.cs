using System.Collections.Generic;

namespace Garvelix.Mapping {
	/// <summary>
	/// Represents a base class for entity packages.
	/// </summary>
	public abstract class EntityPackageBase {
      private string filename;
	   private bool user;

		/// <summary>
		/// The internal constructor means only this assembly can derive new package types.
		/// </summary>
		internal EntityPackageBase() {
		}

		/// <summary>
		/// The filename for this package.
		/// </summary>
      public string Filename {
         get { return filename; }
         set { filename = value; }
      }

		/// <summary>
		/// Whether the package is user or installer defined.
		/// </summary>
		public bool User {
			get { return user; }
			set { user = value; }
		}

		/// <summary>
		/// Returns the number of entities stored within the package.
		/// </summary>
		public abstract int EntityCount { get; }
	}

	/// <summary>
	/// Represents a type of package.
	/// </summary>
	/// <typeparam name="T">The type of items to store in the package.</typeparam>
	public class ExtraDataPackage<T> : EntityPackageBase {
		private T[] entities;

		/// <summary>
		/// Creates a new entity package.
		/// </summary>
		/// <param name="entities">The entities to store.</param>
		public ExtraDataPackage(T[] entities) {
         // Keeps the array passed in, so later changes by the caller show through Entities.
         this.entities = entities;
      }

		/// <summary>
		/// Returns the entities stored within this package.
		/// </summary>
		public IEnumerable<T> Entities {
         get {
            return entities;
         }
      }

		/// <summary>
		/// Returns the number of entities stored within the package.
		/// </summary>
		public override int EntityCount {
         get {
            // A null array throws here.
            return entities.Length;
         }
      }
   }

	/// <summary>
	/// Represents a type of package.
	/// </summary>
	/// <typeparam name="T">The type of items to store in the package.</typeparam>
	public class EntityPackage<T> : EntityPackageBase where T : Entity {
		private IReadOnlyList<T> entities;

		/// <summary>
		/// Creates a new entity package.
		/// </summary>
		/// <param name="entities">The entities to store.</param>
		public EntityPackage(IReadOnlyList<T> entities) {
			// Keeps the list passed in.
			this.entities = entities;
		}

		/// <summary>
		/// Returns the entities stored within this package.
		/// </summary>
		public IReadOnlyList<T> Entities {
			get {
				return entities;
			}
		}

		/// <summary>
		/// Returns the number of entities stored within the package.
		/// </summary>
		public override int EntityCount {
			get {
				return entities.Count;
			}
		}
	}
}
