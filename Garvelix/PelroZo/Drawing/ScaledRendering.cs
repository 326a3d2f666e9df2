/*
 * Holds process-wide DPI state and converts millimetres, inches and design pixels to device
 * pixels. The static constructor reads the system DPI and the primary screen size once. SetDpi can
 * then override the DPI used for conversions and the font scale, while NativeDeviceDpi keeps the
 * value that was read. The public flags IsLargeDevice and IsPhone, together with the screen size,
 * decide which physical size HitTestSize returns.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Garvelix.PelroZo.Drawing;

/// <summary>
/// Provides the ability to render elements scaled to a specific DPI.
/// </summary>
internal static class ScaledRendering
{
    private static int deviceDpi;
    private static int reportedDpi;
    private static int thinPenSize;
    private static float scale;
    public static bool IsLargeDevice;
    public static bool IsPhone;
    public static float MinimumScreenSizeInches;
    public static float ScreenSizeDiagonalInches;

    static ScaledRendering()
    {
        deviceDpi = 96;
        reportedDpi = 96;
        IsLargeDevice = true;
        IsPhone = false;
        deviceDpi = Win32.GetSystemDpi().X;
        // The shorter screen side in inches; e.g. 1920x1080 at 96 DPI gives 1080 / 96 = 11.25.
        MinimumScreenSizeInches =
            Math.Min(Screen.PrimaryScreen!.Bounds.Width, Screen.PrimaryScreen.Bounds.Height) /
            (float)deviceDpi;
        scale = deviceDpi / 96f;
        reportedDpi = deviceDpi;
    }

    public static Font AlterFontSize(Font baseFont, float newSize)
    {
        return new Font(baseFont.Name, newSize, baseFont.Style);
    }

    public static void SetDpi(int dotsPerInch)
    {
        reportedDpi = dotsPerInch;
        scale = dotsPerInch / 96f;
        // The font scale is the ratio of the override to the native DPI, so it is 1 when SetDpi
        // gets the system value.
        FontSizing.FontScale = (float)reportedDpi / deviceDpi;
    }

    public static int ScaleInt(int pixels)
    {
        // E.g. 10 design pixels at 144 DPI (Scale 1.5) gives 10 * 1.6 * 1.5 = 24.
        return (int)Math.Round(pixels * 1.6 * Scale);
    }

    public static int ThinPenSize
    {
        get
        {
            // Computed once, at the DPI in effect on first read, and never less than 1; at 96 DPI,
            // 0.2 mm is 0.76 px, which rounds to 1.
            if (thinPenSize == 0)
            {
                thinPenSize = Math.Max((int)MM(0.2f), 1);
            }
            return thinPenSize;
        }
    }

    public static RectangleF EnsureHitTestSize(RectangleF bounds)
    {
        var centre = new PointF(bounds.X + (bounds.Width / 2f), bounds.Y + (bounds.Height / 2f));
        // Only grows the rectangle, keeping its centre; a side already larger than HitTestSize is
        // kept as it is.
        bounds.Width = Math.Max(bounds.Width, HitTestSize);
        bounds.Height = Math.Max(bounds.Height, HitTestSize);
        bounds = new RectangleF(centre.X - (bounds.Width / 2f), centre.Y - (bounds.Height / 2f), bounds.Width,
            bounds.Height);
        return bounds;
    }

    public static int HitTestSize
    {
        get
        {
            // Screens whose short side is at least 180 mm take the largest target whatever the
            // flags are; e.g. 11.25 in is 285.75 mm, and 13 mm at 96 DPI rounds to 49 px.
            if (MinimumScreenSizeInches * 25.4f >= 180f)
            {
                return (int)MM(13);
            }
            if (IsLargeDevice)
            {
                return (int)MM(10);
            }
            if (!IsPhone)
            {
                return (int)MM(8);
            }
            return (int)MM(6.5f);
        }
    }

    public static float Inches(float inches)
    {
        return (float)Math.Round(inches * DotsPerInch);
    }

    public static float MMPrecise(float mm)
    {
        return MMPrecise(mm, DotsPerInch);
    }

    public static float MMPrecise(float mm, int dpi)
    {
        if (dpi == 0)
        {
            throw new InvalidOperationException();
        }
        return mm * (dpi / 25.4f);
    }

    public static float MM(float mm)
    {
        return MM(mm, DotsPerInch);
    }

    public static float MM(float mm, int dpi)
    {
        if (dpi == 0)
        {
            throw new InvalidOperationException();
        }
        try
        {
            // Rounds to whole pixels, unlike MMPrecise; e.g. 1 mm at 96 DPI is 3.78, which becomes
            // 4.
            return (float)Math.Round(mm * (dpi / 25.4f));
        }
        catch (Exception ex)
        {
            // Wraps any failure with the input millimetres and DPI in the message.
            throw new Exception(mm + ", " + dpi, ex);
        }
    }

    public static int NativeDeviceDpi => deviceDpi;

    public static int DotsPerInch => reportedDpi;

    public static float Scale => scale;
}
