using System;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// A gesture the map has started, and who receives it: the map itself or an overlay.
	/// </summary>
	internal class MapGestureEventArgs : EventArgs
	{
		public MapGestureEventArgs(MapGestureType type, ITouchRecipient recipient)
		{
			this.Type = type;
			this.Recipient = recipient;
		}

		public MapGestureType Type { get; private set; }

		public ITouchRecipient Recipient { get; private set; }
	}
}
