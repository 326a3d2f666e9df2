using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace DataCreator.Tests
{
	/// <summary>
	/// Runs test code that creates forms or controls on one thread for the whole test run, as the
	/// program runs all of its windows on one thread. Mono's Windows Forms posts the continuations of
	/// a form's awaits to the thread that first used Windows Forms, so forms made on several test
	/// threads wait for each other for ever.
	/// </summary>
	public static class UiThread
	{
		private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

		static UiThread()
		{
			var ready = new ManualResetEventSlim();
			var thread = new Thread(() => {
				// Mono's context posts every continuation to the thread that made the first one:
				// this thread, as the module initializer below starts it before any test runs.
				SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
				ready.Set();
				foreach (Action action in work.GetConsumingEnumerable())
					action();
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			ready.Wait();
		}

		[ModuleInitializer]
		internal static void StartBeforeAnyTest()
		{
			Run(() => { });
		}

		public static void Run(Action action)
		{
			Exception failure = null;
			using (var done = new ManualResetEventSlim()) {
				work.Add(() => {
					try {
						action();
					} catch (Exception e) {
						failure = e;
					} finally {
						done.Set();
					}
				});
				done.Wait();
			}
			if (failure != null)
				ExceptionDispatchInfo.Capture(failure).Throw();
		}
	}
}

namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
	internal sealed class ModuleInitializerAttribute : Attribute
	{
	}
}
