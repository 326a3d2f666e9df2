using System;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// A repeating timer whose Tick arrives on the UI thread that created it, so handlers may
	/// change the map and invalidate it directly.
	/// </summary>
	internal class IndependentTimer : IDisposable
	{
		private readonly System.Windows.Forms.Timer timer;

		public event EventHandler Tick;

		public IndependentTimer(TimeSpan interval)
		{
			this.timer = new System.Windows.Forms.Timer();
			// The Windows Forms timer needs at least one millisecond.
			this.timer.Interval = Math.Max(1, (int)interval.TotalMilliseconds);
			this.timer.Tick += new EventHandler(this.OnTimerTick);
		}

		public bool IsEnabled
		{
			get { return this.timer.Enabled; }
			set { this.timer.Enabled = value; }
		}

		public void Start()
		{
			this.timer.Start();
		}

		public void Stop()
		{
			this.timer.Stop();
		}

		private void OnTimerTick(object sender, EventArgs e)
		{
			this.Tick?.Invoke(this, e);
		}

		public void Dispose()
		{
			this.timer.Dispose();
		}
	}
}
