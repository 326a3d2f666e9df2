/*
 * Draws text through GDI calls on a GDI+ Graphics, so text looks like native Win32 text instead of
 * GDI+ text. Each draw call first turns the managed font, the text rendering hint and the vertical
 * DPI into a FontTemplate key. It then takes the clip region and translation from the Graphics and
 * gets the HDC. A GDI font handle for the key is looked up in or added to a static cache, and that
 * cache is emptied at most once a minute. The font is selected into the HDC, the text is drawn,
 * and then the previous font, the clip region and the HDC are restored or released in reverse
 * order.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Garvelix.PelroZo.Drawing;

/// <summary>
/// Provides fast GDI text rendering.
/// </summary>
internal class FastGdiTextRendering
{
    private const int DT_CALCRECT = 0x400;

    /// <summary>
    /// Keyed by value equality of FontTemplate, so every draw with the same family, size, DPI,
    /// style, quality and character set reuses one GDI font handle.
    /// </summary>
    private static Dictionary<FontTemplate, WindowsFont> windowsFontCache;
    private static object sync;
    /// <summary>
    /// Starts as DateTime.MinValue, so the first lookup runs the clear step on the still empty
    /// cache and only sets the timestamp.
    /// </summary>
    private static DateTime lastCacheClear;

    [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
    private static extern bool TextOut(IntPtr hdc, int nXStart, int nYStart, string lpString, int cbString);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern int DrawText(IntPtr hdc, string lpStr, int nCount, ref Rectangle lpRect, int wFormat);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern int DrawTextEx(IntPtr hdc, string lpStr, int nCount, ref Rectangle lpRect, int wFormat,
        int paramss);

    [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
    private static extern IntPtr CreateFontIndirect(
        [MarshalAs(UnmanagedType.AsAny), In, Out] object lplf);

    [DllImport("gdi32.dll")]
    private static extern bool DeleteObject(HandleRef hObject);

    [DllImport("gdi32.dll")]
    private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

    [DllImport("gdi32.dll")]
    private static extern int SetBkMode(IntPtr hdc, int iBkMode);

    [DllImport("gdi32.dll")]
    private static extern uint SetTextColor(IntPtr hdc, int crColor);

    [DllImport("gdi32.dll")]
    private static extern int OffsetRgn(nint hrgn, int nXOffset, int nYOffset);

    [DllImport("gdi32.dll")]
    private static extern int SelectClipRgn(IntPtr hdc, IntPtr hrgn);

    static FastGdiTextRendering()
    {
        sync = new object();
        windowsFontCache = [];
    }

    /// <summary>
    /// Maps the GDI+ hint to a GDI font quality; a null Graphics or a hint with no case, such as
    /// SystemDefault, gives Default.
    /// </summary>
    private static WindowsFontQuality WindowsFontQualityFromTextRenderingHint(Graphics? g)
    {
        if (g != null)
        {
            switch (g.TextRenderingHint)
            {
                case TextRenderingHint.SingleBitPerPixelGridFit:
                    return WindowsFontQuality.Proof;
                case TextRenderingHint.SingleBitPerPixel:
                    return WindowsFontQuality.Draft;
                case TextRenderingHint.AntiAliasGridFit:
                    return WindowsFontQuality.AntiAliased;
                case TextRenderingHint.AntiAlias:
                    return WindowsFontQuality.AntiAliased;
                case TextRenderingHint.ClearTypeGridFit:
                    // For ClearTypeGridFit, an OS version with major 5 and minor 1 or higher gives
                    // ClearTypeNatural; any other version gives plain ClearType.
                    if (Environment.OSVersion.Version.Major != 5 || Environment.OSVersion.Version.Minor < 1)
                    {
                        return WindowsFontQuality.ClearType;
                    }
                    return WindowsFontQuality.ClearTypeNatural;
            }
        }
        return WindowsFontQuality.Default;
    }

    public static void DrawTextSingleLine(Graphics graphics, string text, System.Drawing.Font font, Point position, Color color)
    {
        var fontTemplate = FontTemplate.FromGdiPlusFont(font, WindowsFontQualityFromTextRenderingHint(graphics),
            (int)graphics.DpiY);
        // Only the translation of the world transform is applied below, truncated to whole pixels;
        // any scale or rotation in the matrix does not change where GDI draws.
        using var transform = graphics.Transform;
        using var clip = graphics.Clip;
        position.X += (int)transform.OffsetX;
        position.Y += (int)transform.OffsetY;
        IntPtr hrgn = IntPtr.Zero;
        // The region handle must be taken before GetHdc, because the Graphics cannot be used while
        // its HDC is held; an infinite clip leaves hrgn zero and GDI stays unclipped.
        if (!clip.IsInfinite(graphics))
        {
            hrgn = clip.GetHrgn(graphics);
        }
        IntPtr hdc = graphics.GetHdc();
        SetBkMode(hdc, 1);
        SetTextColor(hdc, ColorTranslator.ToWin32(color));
        if (hrgn != IntPtr.Zero)
        {
            SelectClipRgn(hdc, hrgn);
        }
        // The font is selected, used and deselected inside the lock, so the once-a-minute cache
        // clear cannot delete the handle while it is in the HDC.
        lock (sync)
        {
            WindowsFont windowsFont = GetOrCreateWindowsFont(fontTemplate);
            IntPtr oldFont = SelectObject(hdc, windowsFont.Handle);
            TextOut(hdc, position.X, position.Y, text, text.Length);
            SelectObject(hdc, oldFont);
        }
        // The clip region is removed from the HDC before it is released, so the GDI clip does not
        // remain on the device context after the call.
        if (hrgn != IntPtr.Zero)
        {
            SelectClipRgn(hdc, IntPtr.Zero);
        }
        graphics.ReleaseHdc(hdc);
        if (hrgn != IntPtr.Zero)
        {
            // Freed only after ReleaseHdc, because the region was obtained from the Graphics and
            // its release comes after the HDC has been returned.
            clip.ReleaseHrgn(hrgn);
            hrgn = IntPtr.Zero;
        }
    }

    public static void DrawText(Graphics graphics, string text, System.Drawing.Font font, Rectangle bounds,
        TextFormatFlags flags, Color color)
    {
        var fontTemplate = FontTemplate.FromGdiPlusFont(font, WindowsFontQualityFromTextRenderingHint(graphics),
            (int)graphics.DpiY);
        using var transform = graphics.Transform;
        using var clip = graphics.Clip;
        bounds.X += (int)transform.OffsetX;
        bounds.Y += (int)transform.OffsetY;
        // Rectangle is passed to Win32 as a RECT, whose fields are left, top, right and bottom, so
        // Width and Height become right and bottom; e.g. (10,20,100,30) with offset (5,0) becomes
        // left 15, top 20, right 115, bottom 50.
        bounds.Width += bounds.X;
        bounds.Height += bounds.Y;
        IntPtr hrgn = IntPtr.Zero;
        if (!clip.IsInfinite(graphics))
        {
            hrgn = clip.GetHrgn(graphics);
        }
        IntPtr hdc = graphics.GetHdc();
        SetBkMode(hdc, 1);
        SetTextColor(hdc, ColorTranslator.ToWin32(color));
        if (hrgn != IntPtr.Zero)
        {
            SelectClipRgn(hdc, hrgn);
        }
        lock (sync)
        {
            WindowsFont windowsFont = GetOrCreateWindowsFont(fontTemplate);
            IntPtr oldFont = SelectObject(hdc, windowsFont.Handle);
            // Win32 applies vertical centring only to single-line text, so multi-line text is
            // measured here and its top edge is moved down.
            if ((flags & TextFormatFlags.VerticalCenter) == TextFormatFlags.VerticalCenter &&
                (flags & TextFormatFlags.SingleLine) != TextFormatFlags.SingleLine)
            {
                Rectangle rectangle = bounds;
                int textHeight =
                    DrawTextEx(hdc, text, text.Length, ref rectangle, (int)flags | DT_CALCRECT, 0);
                if (textHeight < bounds.Height - bounds.Y)
                {
                    // Here Height holds the bottom edge, so Height - Y is the box height; e.g. top
                    // 20, bottom 50 and text height 12 moves the top by 15 - 6 to 29, and text at
                    // least as tall as the box keeps its top.
                    bounds.Y += ((bounds.Height - bounds.Y) / 2) - (textHeight / 2);
                }
            }
            DrawText(hdc, text, text.Length, ref bounds, (int)flags);
            SelectObject(hdc, oldFont);
        }
        if (hrgn != IntPtr.Zero)
        {
            SelectClipRgn(hdc, IntPtr.Zero);
        }
        graphics.ReleaseHdc(hdc);
        if (hrgn != IntPtr.Zero)
        {
            clip.ReleaseHrgn(hrgn);
            hrgn = IntPtr.Zero;
        }
    }

    private static WindowsFont GetOrCreateWindowsFont(FontTemplate fontTemplate)
    {
        // Monitor locks are reentrant, so the draw methods can call this while they already hold
        // sync.
        lock (sync)
        {
            // At most once a minute every cached font handle is deleted and the cache is emptied,
            // so the cache cannot grow without limit. A handle handed out earlier is not valid
            // after one of these clears, so a caller holds sync while it uses the handle and
            // selects the previous font back before releasing it.
            if (DateTime.UtcNow >= lastCacheClear.AddMinutes(1.0))
            {
                foreach (WindowsFont windowsFont in windowsFontCache.Values)
                {
                    windowsFont.Dispose();
                }
                windowsFontCache.Clear();
                lastCacheClear = DateTime.UtcNow;
            }
            if (!windowsFontCache.TryGetValue(fontTemplate, out WindowsFont? font))
            {
                font = WindowsFont.FromTemplate(fontTemplate);
                windowsFontCache[fontTemplate] = font;
            }
            return font;
        }
    }

    /// <summary>
    /// The values are cast straight to lfQuality, so the declaration order must keep the Win32
    /// quality numbering, starting at 0 for Default.
    /// </summary>
    private enum WindowsFontQuality
    {
        Default,
        Draft,
        Proof,
        NonAntiAliased,
        AntiAliased,
        ClearType,
        ClearTypeNatural
    }

    private struct FontTemplate
    {
        public string FamilyName;
        public float Size;
        public int DpiY;
        public FontStyle Style;
        public WindowsFontQuality Quality;
        public byte GdiCharSet;

        public override int GetHashCode()
        {
            // Combines the same six fields that == compares, so templates that are equal always
            // hash alike.
            return FamilyName.GetHashCode() ^ Size.GetHashCode() ^ DpiY.GetHashCode() ^ Style.GetHashCode() ^
                Quality.GetHashCode() ^ GdiCharSet.GetHashCode();
        }

        public static FontTemplate FromGdiPlusFont(System.Drawing.Font font, WindowsFontQuality quality, int dpiY)
        {
            string familyName = font.FontFamily.Name;
            // Removes a leading "@" from the family name, so "@Name" and "Name" produce the same
            // template and the same GDI face name.
            if (familyName.StartsWith("@"))
            {
                familyName = familyName[1..];
            }
            return new FontTemplate
            {
                FamilyName = familyName,
                Size = font.SizeInPoints,
                Style = font.Style,
                GdiCharSet = font.GdiCharSet,
                DpiY = dpiY,
                Quality = quality
            };
        }

        public override bool Equals(object? obj)
        {
            if (obj is FontTemplate)
            {
                return (FontTemplate)obj == this;
            }
            return base.Equals(obj);
        }

        public static bool operator ==(FontTemplate left, FontTemplate right)
        {
            return left.FamilyName == right.FamilyName && left.Size == right.Size && left.DpiY == right.DpiY && left.Style == right.Style && left.Quality == right.Quality && left.GdiCharSet == right.GdiCharSet;
        }

        public static bool operator !=(FontTemplate left, FontTemplate right) => !(left == right);
    }

    private class WindowsFont : IDisposable
    {
        private nint handle;

        public WindowsFont(string familyName, float size, FontStyle style, byte charSet, int dpiY, WindowsFontQuality quality)
        {
            var logFont = default(LOGFONT);
            // Converts points to pixels, rounding up; e.g. 9 pt at 96 DPI gives 12 and 10 pt gives
            // 13.33, which becomes 14. The height is made negative because a negative lfHeight
            // asks for that character height, not for the cell height.
            int pixelHeight = (int)Math.Ceiling(dpiY * size / 72f);
            logFont.lfHeight = -pixelHeight;
            logFont.lfFaceName = familyName;
            logFont.lfCharSet = charSet;
            logFont.lfOutPrecision = 4;
            logFont.lfQuality = (byte)quality;
            // Only bold is mapped to a weight, 700 or 400; the other style flags are booleans in
            // LOGFONT.
            logFont.lfWeight = ((style & FontStyle.Bold) == FontStyle.Bold) ? 700 : 400;
            logFont.lfItalic = (byte)(((style & FontStyle.Italic) == FontStyle.Italic) ? 1 : 0);
            logFont.lfUnderline = (byte)(((style & FontStyle.Underline) == FontStyle.Underline) ? 1 : 0);
            logFont.lfStrikeOut = (byte)(((style & FontStyle.Strikeout) == FontStyle.Strikeout) ? 1 : 0);
            handle = CreateFontIndirect(logFont);
        }

        public static WindowsFont FromTemplate(FontTemplate template)
        {
            return new WindowsFont(template.FamilyName, template.Size, template.Style, template.GdiCharSet,
                template.DpiY, template.Quality);
        }

        public nint Handle => handle;
        public void Dispose()
        {
            // The handle is set to zero after DeleteObject, so disposing twice deletes it only
            // once.
            if (handle != IntPtr.Zero)
            {
                FastGdiTextRendering.DeleteObject(new HandleRef(this, handle));
                handle = IntPtr.Zero;
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    private struct LOGFONT
    {
        public int lfHeight;
        public int lfWidth;
        public int lfEscapement;
        public int lfOrientation;
        public int lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public byte lfCharSet;
        public byte lfOutPrecision;
        public byte lfClipPrecision;
        public byte lfQuality;
        public byte lfPitchAndFamily;
        /// <summary>
        /// The face name is marshalled inline in a 32-character buffer, matching the fixed LOGFONT
        /// layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string? lfFaceName;
    }
}
