// Stands in for the Windows API calls behind Win32 (user32/gdi32: GetDC + GetDeviceCaps for the
// system DPI, and BitBlt, StretchBlt and PlgBlt of a GDI bitmap onto a window's device context),
// which Mono on Linux does not have. It does the same with managed System.Drawing calls: the DPI
// comes from a screen Graphics, and the blits draw the rendered map bitmap (GdiBitmap.Handle, an
// Image here) with Graphics.DrawImage, copying its pixels over the destination as the blits do.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Garvelix.PelroZo.Drawing
{
	internal static class Win32
	{
		/// <summary>
		/// Dots per inch of the screen (X horizontal, Y vertical); 96 when there is no screen.
		/// </summary>
		public static Point GetSystemDpi()
		{
			try
			{
				using(Graphics g = Graphics.FromHwnd(IntPtr.Zero))
				{
					return new Point((int)Math.Round(g.DpiX), (int)Math.Round(g.DpiY));
				}
			}
			catch(Exception)
			{
				return new Point(96, 96);
			}
		}

		/// <summary>
		/// Copies the top-left width x height pixels of the source to (x, y), unscaled (BitBlt).
		/// </summary>
		public static void FastBitBlt(Graphics destination, Image source, int x, int y, int width, int height)
		{
			Blit(destination, g => g.DrawImage(source, new Rectangle(x, y, width, height), new Rectangle(0, 0, width, height), GraphicsUnit.Pixel));
		}

		/// <summary>
		/// Stretches the top-left sourceWidth x sourceHeight pixels of the source onto the rectangle
		/// at (x, y) of width x height (StretchBlt).
		/// </summary>
		public static void FastStretchBlt(Graphics destination, Image source, int x, int y, int width, int height, int sourceWidth, int sourceHeight)
		{
			Blit(destination, g => g.DrawImage(source, new Rectangle(x, y, width, height), new Rectangle(0, 0, sourceWidth, sourceHeight), GraphicsUnit.Pixel));
		}

		/// <summary>
		/// Maps the source rectangle onto the parallelogram whose top-left, top-right and
		/// bottom-left corners are given (PlgBlt); this is how a rotated map is drawn.
		/// </summary>
		public static void FastPlgBlt(Graphics destination, Image source, Point topLeft, Point topRight, Point bottomLeft, int sourceX, int sourceY, int sourceWidth, int sourceHeight)
		{
			Blit(destination, g => g.DrawImage(source, new[] { topLeft, topRight, bottomLeft }, new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight), GraphicsUnit.Pixel));
		}

		private static void Blit(Graphics destination, Action<Graphics> draw)
		{
			// The GDI blits copy pixels (SRCCOPY); the map bitmaps are opaque, so a plain draw
			// copies them too. (SourceCopy onto a control's paint buffer leaves it blank under Mono.)
			draw(destination);
		}
	}
}
