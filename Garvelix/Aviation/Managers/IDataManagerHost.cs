using System;
using Garvelix.Aviation.Loaders;

namespace Garvelix.Aviation.Managers
{
	/// <summary>
	/// The program a DataManager serves: it runs work on its user-interface thread and decides
	/// which of the charts' embedded files are loaded.
	/// </summary>
	public interface IDataManagerHost
	{
		/// <summary>
		/// Queues the operation to run later on the user-interface thread.
		/// </summary>
		void EnqueueOperation(Action operation);

		/// <summary>
		/// Runs the action on the user-interface thread; returns whether it ran.
		/// </summary>
		bool RunOnUIThread(Action action);

		/// <summary>
		/// Whether the embedded chart file should be loaded into the map data.
		/// </summary>
		bool CanLoadData(ChartFileEmbeddedFile file);
	}
}
