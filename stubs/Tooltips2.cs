// Stands in for TD.Util.Tooltips2, a third-party helper that shows a tooltip whose text is asked
// for at the mouse position. This replacement is a small layer over
// System.Windows.Forms.ToolTip: when the mouse rests over the control, the text is asked for and
// shown beside the pointer; an empty text shows nothing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TD.Util
{
	internal class Tooltips2 : IDisposable
	{
		public delegate string GetTooltipTextEventHandler(Point location);

		public event GetTooltipTextEventHandler GetTooltipText;

		private readonly Control control;
		private readonly ToolTip toolTip = new ToolTip();
		private readonly Timer restTimer = new Timer();
		private Point location;
		private string shownText = string.Empty;

		public Tooltips2(Control control)
		{
			this.control = control;
			// The pointer has to rest this long before the text is asked for.
			this.restTimer.Interval = SystemInformation.MouseHoverTime;
			this.restTimer.Tick += new EventHandler(this.OnRestTimerTick);
			control.MouseMove += new MouseEventHandler(this.OnMouseMove);
			control.MouseLeave += new EventHandler(this.OnMouseLeave);
			control.MouseDown += new MouseEventHandler(this.OnMouseDown);
			control.Disposed += new EventHandler(this.OnControlDisposed);
		}

		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (e.Location == this.location)
				return;

			this.location = e.Location;
			this.restTimer.Stop();
			if (e.Button == MouseButtons.None)
				this.restTimer.Start();
		}

		private void OnRestTimerTick(object sender, EventArgs e)
		{
			this.restTimer.Stop();
			string text = this.GetTooltipText != null ? this.GetTooltipText(this.location) : null;
			if (string.IsNullOrEmpty(text))
			{
				this.Hide();
				return;
			}

			if (text != this.shownText)
			{
				this.shownText = text;
				this.toolTip.Show(text, this.control, this.location.X + 16, this.location.Y + 16);
			}
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			this.restTimer.Stop();
			this.Hide();
		}

		private void OnMouseLeave(object sender, EventArgs e)
		{
			this.restTimer.Stop();
			this.Hide();
		}

		private void Hide()
		{
			if (this.shownText.Length != 0)
			{
				this.shownText = string.Empty;
				this.toolTip.Hide(this.control);
			}
		}

		private void OnControlDisposed(object sender, EventArgs e)
		{
			this.Dispose();
		}

		public void Dispose()
		{
			this.restTimer.Dispose();
			this.toolTip.Dispose();
		}
	}
}
