using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace DataCreator.Tests
{
	/// <summary>
	/// Runs test code that creates forms or controls on one thread for the whole test run, as the
	/// program runs all of its windows on one thread. Mono's Windows Forms context posts the
	/// continuations of a form's awaits to the thread that made the first such context, which need
	/// not be this one; so this thread keeps its own context, which posts to a control of its own,
	/// and Windows Forms is told not to put its context in its place.
	/// </summary>
	public static class UiThread
	{
		private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

		private sealed class ControlContext : SynchronizationContext
		{
			private readonly Control marshal;

			public ControlContext(Control marshal)
			{
				this.marshal = marshal;
			}

			public override void Post(SendOrPostCallback callback, object state)
			{
				marshal.BeginInvoke(callback, state);
			}

			public override void Send(SendOrPostCallback callback, object state)
			{
				marshal.Invoke(callback, state);
			}

			public override SynchronizationContext CreateCopy()
			{
				return this;
			}
		}

		static UiThread()
		{
			var ready = new ManualResetEventSlim();
			var thread = new Thread(() => {
				WindowsFormsSynchronizationContext.AutoInstall = false;
				Control marshal = new Control();
				marshal.CreateControl();
				IntPtr handle = marshal.Handle;
				SynchronizationContext.SetSynchronizationContext(new ControlContext(marshal));
				ready.Set();
				foreach (Action action in work.GetConsumingEnumerable())
					action();
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			ready.Wait();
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
