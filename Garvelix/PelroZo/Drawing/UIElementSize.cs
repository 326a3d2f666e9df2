/*
 * Gives the pixel sizes of common controls as physical millimetre sizes chosen by the
 * ScaledRendering device flags. Each getter works the size out again on every read through
 * ScaledRendering.MM, which rounds at the current DotsPerInch, and casts the result to int, so a
 * later SetDpi changes the results. E.g. a large-device button at 96 DPI is MM(25) by MM(8), which
 * is 94 by 30 pixels.
 */
using System.Drawing;

namespace Garvelix.PelroZo.Drawing;

/// <summary>
/// Defines the standard size of common UI elements.
/// </summary>
/// <remarks>
/// Sizes are defined in terms of millimetres.
/// This ensures that resolution changes are handled properly.
/// </remarks>
internal static class UIElementSize
{
    public static int GeorefButtonSize => ScaledRendering.HitTestSize;

    public static int HsiSize
    {
        get
        {
            // IsPhone is checked before IsLargeDevice here, so a device with both flags set gets
            // the phone size.
            if (ScaledRendering.IsPhone)
            {
                return (int)ScaledRendering.MM(35);
            }
            if (!ScaledRendering.IsLargeDevice)
            {
                return (int)ScaledRendering.MM(40);
            }
            return (int)ScaledRendering.MM(50);
        }
    }

    public static Size ButtonSize
    {
        get
        {
            if (!ScaledRendering.IsLargeDevice)
            {
                return new Size((int)ScaledRendering.MM(22), (int)ScaledRendering.MM(6));
            }
            return new Size((int)ScaledRendering.MM(25), (int)ScaledRendering.MM(8));
        }
    }

    public static Size StepperSize
    {
        get
        {
            if (!ScaledRendering.IsLargeDevice)
            {
                return new Size((int)ScaledRendering.MM(15), (int)ScaledRendering.MM(5));
            }
            return new Size((int)ScaledRendering.MM(20), (int)ScaledRendering.MM(6));
        }
    }

    public static int NorthIndicatorSize
    {
        get
        {
            if (!ScaledRendering.IsLargeDevice)
            {
                return (int)ScaledRendering.MM(6);
            }
            return (int)ScaledRendering.MM(10);
        }
    }

    public static int StandardPadding
    {
        get
        {
            // The order here is the opposite of HsiSize: IsLargeDevice wins, so a device with both
            // flags set gets 1 mm.
            if (ScaledRendering.IsLargeDevice)
            {
                return (int)ScaledRendering.MM(1);
            }
            if (!ScaledRendering.IsPhone)
            {
                return (int)ScaledRendering.MM(0.75f);
            }
            return (int)ScaledRendering.MM(0.5f);
        }
    }

    public static int TafMetarWeatherIconSize
    {
        get
        {
            if (!ScaledRendering.IsLargeDevice)
            {
                return (int)ScaledRendering.MM(12);
            }
            return (int)ScaledRendering.MM(14);
        }
    }

    public static int SpinningOrbSize
    {
        get
        {
            if (!ScaledRendering.IsLargeDevice)
            {
                return (int)ScaledRendering.MM(12);
            }
            return (int)ScaledRendering.MM(15);
        }
    }
}
