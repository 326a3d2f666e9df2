/*
 * Central palette for the drawing code: shared colours and colour sets for toolbars, buttons,
 * NOTAM panels, routes, runways, weather, warnings and instruments, plus two small holder classes.
 * Most entries are public static fields built once when the class initialises, so an assignment to
 * one changes it for every later reader. The property entries instead return a freshly computed
 * value on each read. GetNotamColors turns the colour that ChartRenderer picks for a NOTAM into a
 * four-colour panel scheme, and GreenButtonColor changes with the current clock. Warning colour
 * sets come in two shapes: SimpleWarningColors, which can render itself as an inline HTML style,
 * and PelroZoWarningColors, a seven-colour set passed positionally.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using Garvelix.PelroZo.Mapping;
using Garvelix.Aviation;
using System.Windows.Forms;
using Garvelix.Aviation.Database;

namespace Garvelix.PelroZo.Drawing
{
    internal static class PelroZoColorTable
    {
        /// <summary>
        /// Properties like this one return a new value on every read and cannot be reassigned,
        /// unlike the public static fields further down.
        /// </summary>
        public static Color ToolbarColor
        {
            get { return ColorUtility.FromArgb(10, 20, 90); }
        }

        /// <summary>
        /// Kept as a byte rather than a float, so the value is already within 0 to 255.
        /// </summary>
        public static byte ToolbarOpacity
        {
            get { return 215; }
        }

        public static Color ActivatedColor = ColorUtility.FromArgb(255, 100, 11);
        public static Color DeactivatedColor = ColorUtility.FromArgb(154, 205, 50);
        public static Color ChangedColor = ColorUtility.FromArgb(139, 0, 139);

        public static Color AreaBriefPreviewInsetColor = ColorUtility.FromArgb(100, 255, 255, 0);
        public static Color AreaBriefPreviewOutlineColor = ColorUtility.FromArgb(200, 0, 0, 0);

        public static Color NotamHighlightColor = ColorUtility.FromArgb(150, 255, 255, 0);
        public static Color NotamCoordinateHighlightBackgroundColor = ColorUtility.FromArgb(255, 255, 255, 0);
        public static Color NotamCoordinateHighlightForegroundColor = ColorUtility.FromArgb(255, 0, 0, 139);
        
        public static Color NotamTextTitleColor = ColorUtility.Black;
        public static Color NotamTextWhenColor = ColorUtility.FromArgb(60, 60, 60);
        public static Color NotamItemEBackgroundColor1 = ColorUtility.White;
        public static Color NotamItemEBackgroundColor2 = ColorUtility.FromArgb(240, 240, 240);
        public static Color NotamItemEBorderColor = ColorUtility.FromArgb(221, 221, 221);
        public static Color NotamItemETextColor = ColorUtility.FromArgb(0, 0, 128);

        public static Color BlueButtonColor
        {
            get { return ColorUtility.FromArgb(28, 143, 255); }
        }

        public static Color RedButtonColor
        {
            get { return ColorUtility.FromArgb(240, 100, 100); }
        }

        /// <summary>
        /// Recomputed on every read. The colour drifts from the base green toward yellow with the
        /// whole days elapsed since a fixed reference date, so two reads on either side of midnight
        /// can differ.
        /// </summary>
        public static Color GreenButtonColor
        {
            get
            {
                Color baseColor = ColorUtility.FromArgb(0, 240, 0);
                try
                {
                    TimeSpan x = DateTime.Now - new DateTime(2015, 11, 1);
                    // The cast truncates toward zero, so 1.9 elapsed days count as day 1, and any
                    // moment before the reference date ends at 0 or below.
                    int ixDay = (int)x.TotalDays;

                    float percentTowardsYellow;
                    // Clamps the day count into a 0..1 fraction. On or before the reference day it
                    // gives pure base green, past 180 days full yellow, and in between a linear
                    // share; for example day 90 gives 90 / 180 = 0.5, halfway.
                    if (ixDay <= 0)
                    {
                        percentTowardsYellow = 0.0f;
                    }
                    else
                    {
                        if (ixDay > 180)
                        {
                            percentTowardsYellow = 1.0f;
                        }
                        else
                        {
                            percentTowardsYellow = ((float)ixDay) / 180.0f;
                        }
                    }

                    return ColorUtility.InterpolateColors(baseColor, ColorUtility.Yellow, percentTowardsYellow);
                }
                catch
                {
                    return baseColor;
                }
            }
        }

        public static Color HeadingForegroundColor = ColorUtility.FromArgb(255, 0, 0, 0);
        public static Color HeadingGradientColor1 = ColorUtility.FromArgb(255, 141, 186, 232);
        public static Color HeadingGradientColor2 = ColorUtility.FromArgb(0, 141, 186, 232);

        public static Color AlertBackgroundColor1 = ColorUtility.FromArgb(255, 183, 184, 187);
        public static Color AlertBackgroundColor2 = ColorUtility.FromArgb(255, 222, 223, 226);
        public static Color AlertBackgroundColor3 = ColorUtility.FromArgb(255, 183, 184, 187);
        public static Color AlertBorderColor1 = ColorUtility.FromArgb(255, 99, 99, 99);
        public static Color AlertBorderColor2 = ColorUtility.FromArgb(255, 99, 99, 99);
        public static Color AlertTextColor = ColorUtility.White;
        public static Color AlertTextShadowColor = ColorUtility.Black;

        /// <summary>
        /// Derives border, two background and text colours for a NOTAM panel from the colour that
        /// ChartRenderer.CreateNotamPen gives that NOTAM; the 6.0 width only shapes the pen, and
        /// only its colour is read.
        /// </summary>
        public static void GetNotamColors(Notam notam, out Color borderColor, out Color backgroundColor1, out Color backgroundColor2, out Color textColor)
        {
            Color color = ChartRenderer.CreateNotamPen(notam, 6.0f).Color;
            // The comparison runs before the colour is rebuilt below, so a NOTAM drawn in the
            // renderer's default colour is recognised as the pen returns it and gets the fixed
            // item E palette unchanged.
            if (color == ChartRenderer.DefaultNotamColor)
            {
                borderColor = NotamItemEBorderColor;
                backgroundColor1 = NotamItemEBackgroundColor1;
                backgroundColor2 = NotamItemEBackgroundColor2;
                textColor = NotamItemETextColor;
                return;
            }

            // From here on every colour derives from a copy rebuilt with 255 as its leading
            // argument rather than the pen colour as returned.
            color = ColorUtility.FromArgb(255, color);
            Hsv hsv = ColorUtility.ColorToHsv(color);

            // Border is the NOTAM colour taken halfway toward white and backgroundColor2 nine
            // tenths of the way, so the panel gradient runs from pure white to a faint tint of the
            // same colour.
            borderColor = ColorUtility.InterpolateColors(color, ColorUtility.White, 0.5f);
            // Text keeps the hue and saturation of the NOTAM colour but fixes the value component
            // at 75, so its brightness is the same whatever the chart colour was.
            textColor = ColorUtility.HsvToColor(new Hsv(hsv.Hue, hsv.Saturation, 75));
            backgroundColor1 = ColorUtility.White;
            backgroundColor2 = ColorUtility.InterpolateColors(color, ColorUtility.White, 0.9f);
        }

        public static Color RouteFillColor = ColorUtility.FromArgb(200, 255, 0, 255);
        public static Color RouteEdgeColor = ColorUtility.FromArgb(150, 0, 0, 0);
        public static Color RouteEdgeDangerColor = ColorUtility.FromArgb(150, 0, 0, 0);
        public static Color RouteAlternateColor = ColorUtility.FromArgb(150, 255, 165, 0);
        public static Color RouteSelectionMarkerColor = ColorUtility.White;

        public static Color RouteDirectionMarkerColor = ColorUtility.FromArgb(255, 128, 0, 128);

        public static Color RouteTurningpointFillColor = ColorUtility.White;
        public static Color RouteTurningpointStrokeColor = ColorUtility.Black;

        public static Color RouteTurningpointResolvedColor = ColorUtility.FromArgb(255, 0, 180, 0);
        
        public static Color RunwayCentrelineInactiveColor = ColorUtility.FromArgb(75, 0, 100, 0);
        public static Color RunwayCentrelineActiveBackColor = ColorUtility.White;
        public static Color RunwayCentrelineActiveForeColor = ColorUtility.Black;

        public static Color WeatherQnhColor = ColorUtility.FromArgb(0, 128, 0);
        public static Color TafHeadingGradientColor = ColorUtility.FromArgb(0x5a, 0xd9, 0xe2);
        public static Color MetarHeadingGradientColor = ColorUtility.FromArgb(0x75, 0xe3, 0x5a);
        public static Color SigmetHeadingGradientColor = ColorUtility.FromArgb(0xe3, 0xac, 0x5a);
        
        public static Color WeatherWarningColor = ColorUtility.FromArgb(230, 0, 0);
        public static Color WeatherOKColor = ColorUtility.Blue;
        
        public static Color WeatherWindBackgroundColor = ColorUtility.FromArgb(250, 250, 250);
        public static Color WeatherWindBorderColor = ColorUtility.FromArgb(210, 210, 210);
        
        public static Color WarningCellBackColor = Color.FromArgb(192, 0, 0);
        public static Color WarningCellForeColor = Color.White;

        public static Color BreadcrumbTrailOutlineColor = ColorUtility.Black;
        public static Color BreadcrumbTrailFillColor = ColorUtility.FromArgb(255, 165, 0);


        /// <summary>
        /// The seven arguments follow the constructor order: four background shades, border, text,
        /// text shadow. Since all are Color, swapping two positions swaps their roles without any
        /// error.
        /// </summary>
        public static PelroZoWarningColors BlackWarningColors = new PelroZoWarningColors(
            ColorUtility.FromArgb(0x5c, 0x5c, 0x5c),
            ColorUtility.FromArgb(0x22, 0x22, 0x22),
            ColorUtility.FromArgb(0x00, 0x00, 0x00),
            ColorUtility.FromArgb(0x00, 0x00, 0x00),
            ColorUtility.Yellow,
            ColorUtility.FromArgb(0xff, 0xe1, 0x42),
            ColorUtility.Black);

        public static PelroZoWarningColors PurpleWarningColors = new PelroZoWarningColors(
            ColorUtility.FromArgb(0x90, 0x00, 0xf5),
            ColorUtility.FromArgb(0x77, 0x00, 0xd2),
            ColorUtility.FromArgb(0x6f, 0x00, 0xc8),
            ColorUtility.FromArgb(0x5d, 0x00, 0xae),
            ColorUtility.Black,
            ColorUtility.White,
            ColorUtility.FromArgb(64, 64, 64));

        public static PelroZoWarningColors GreenWarningColors = new PelroZoWarningColors(
            ColorUtility.FromArgb(0x42, 0xf8, 0x20),
            ColorUtility.FromArgb(0x32, 0xbb, 0x18),
            ColorUtility.FromArgb(0x2c, 0xa5, 0x10),
            ColorUtility.FromArgb(0x21, 0x7c, 0x08),
            ColorUtility.Black,
            ColorUtility.Black,
            ColorUtility.FromArgb(128, 255, 128));

        /// <summary>
        /// Filled by object initialiser; a member left out would keep default(Color), which is
        /// Color.Empty.
        /// </summary>
        public static SimpleWarningColors RedWarningColors = new SimpleWarningColors()
        {
            Background = Color.FromArgb(0xFF, 0xDB, 0xDB),
            Border = ColorUtility.FromArgb(0xAC, 0x14, 0x1B),
            Text = Color.Black
        };

        public static SimpleWarningColors YellowWarningColors = new SimpleWarningColors()
        {
            Background = Color.White,
            Border = ColorUtility.FromArgb(0xf7, 0xc6, 0x00),
            Text = Color.Black
        };

        public static SimpleWarningColors BlueWarningColors = new SimpleWarningColors()
        {
            Background = Color.White,
            Border = ColorUtility.FromArgb(0x24, 0x67, 0xb7),
            Text = Color.Black
        };

        /// <summary>
        /// The planning sets pass Transparent as the text shadow, and in most of them Background2
        /// and Background3 repeat the same shade. Each set is one shared instance, so changing a
        /// field on it, for example Text, changes it for every place that reads the set.
        /// </summary>
        public static PelroZoWarningColors RedPlanningWarningColors = new PelroZoWarningColors(
            ColorUtility.FromArgb(0xff, 0x24, 0x22),
            ColorUtility.FromArgb(0xea, 0x16, 0x13),
            ColorUtility.FromArgb(0xea, 0x16, 0x13),
            ColorUtility.FromArgb(0xdc, 0x10, 0x0f),
            ColorUtility.FromArgb(0xd5, 0x0e, 0x0B),
            ColorUtility.White,
            ColorUtility.Transparent);

        public static PelroZoWarningColors YellowPlanningWarningColors = new PelroZoWarningColors(
            ColorUtility.FromArgb(0xff, 0xf9, 0x2f),
            ColorUtility.FromArgb(0xfe, 0xe2, 0x2b),
            ColorUtility.FromArgb(0xfe, 0xe2, 0x2b),
            ColorUtility.FromArgb(0xff, 0xc8, 0x26),
            ColorUtility.FromArgb(0xff, 0x96, 0x28),
            ColorUtility.Black,
            ColorUtility.Transparent);

        public static PelroZoWarningColors BluePlanningWarningColors = new PelroZoWarningColors(
            ColorUtility.FromArgb(0x97, 0xf0, 0xff),
            ColorUtility.FromArgb(0x7c, 0xe5, 0xff),
            ColorUtility.FromArgb(0x7c, 0xe5, 0xff),
            ColorUtility.FromArgb(0x4e, 0xd3, 0xff),
            ColorUtility.FromArgb(0x22, 0x9f, 0xd5),
            ColorUtility.Black,
            ColorUtility.Transparent);

        public static PelroZoWarningColors GreenPlanningWarningColors = new PelroZoWarningColors(
            ColorUtility.FromArgb(0xd4, 0xfa, 0x3f),
            ColorUtility.FromArgb(189, 237, 58),
            ColorUtility.FromArgb(189, 237, 58),
            ColorUtility.FromArgb(162, 215, 53),
            ColorUtility.FromArgb(148, 205, 50),
            ColorUtility.Black,
            ColorUtility.Transparent);

        public static PelroZoWarningColors WhitePlanningWarningColors = new PelroZoWarningColors(
         ColorUtility.FromArgb(255, 255, 255),
         ColorUtility.FromArgb(238, 238, 238),
         ColorUtility.FromArgb(233, 233, 233),
         ColorUtility.FromArgb(220, 220, 220),
         ColorUtility.FromArgb(190, 190, 190),
         ColorUtility.Black,
         ColorUtility.Transparent);

        public static Color ArrowLightColor = ColorUtility.FromArgb(255, 160, 0);
        public static Color ArrowDarkColor = ColorUtility.FromArgb(255, 100, 0);
        public static Color ArrowBorderColor = ColorUtility.Black;
        public static Color ApproachInfoLandFillColor = ColorUtility.FromArgb(195, 215, 167);
        public static Color ApproachInfoLandBorderColor = ColorUtility.FromArgb(165, 42, 42);

        public static Color UserWaypointLightColor = ColorUtility.White;
        public static Color UserWaypointDarkColor = ColorUtility.Black;
        public static Color UserWaypointBlueDotFillColor = ColorUtility.FromArgb(30, 144, 255);
        public static Color UserWaypointBlueDotBorderColor = ColorUtility.FromArgb(0, 0, 139);


        public static Color InstrumentMagentaLineColor = ColorUtility.FromArgb(255, 96, 255);
        public static Color InstrumentBackColor1 = ColorUtility.FromArgb(10, 20, 90);
        public static Color InstrumentBackShineColor = ColorUtility.FromArgb(50, 122, 142, 181);
        public static Color InstrumentBackOutlineColor = ColorUtility.FromArgb(100, 0, 0, 0);
        public static Color InstrumentTrackingColor = ColorUtility.FromArgb(255, 160, 255);
    }

    /// <summary>
    /// Three-colour warning style whose only behaviour is turning itself into an inline CSS string.
    /// </summary>
    internal class SimpleWarningColors
    {
        public Color Background;
        public Color Border;
        public Color Text;

        /// <summary>
        /// Builds a declaration list shaped like background: A;color: B; border-bottom: 3px solid
        /// C; border-top: 3px solid C, with ColorUtility.GetHtmlColor for each colour. The border
        /// colour goes on top and bottom only, and the string has no trailing semicolon, so a
        /// caller appending more declarations must add one.
        /// </summary>
        public string GetHtmlStyle()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("background: " + ColorUtility.GetHtmlColor(Background) + ";");
            sb.Append("color: " + ColorUtility.GetHtmlColor(Text) + "; border-bottom: 3px solid " + ColorUtility.GetHtmlColor(Border) + "; border-top: 3px solid " + ColorUtility.GetHtmlColor(Border));
            return sb.ToString();
        }
    }

    /// <summary>
    /// Seven-colour warning scheme with public mutable fields; the constructor only copies its
    /// arguments, in parameter order, into the matching fields.
    /// </summary>
    internal class PelroZoWarningColors
    {
        public PelroZoWarningColors(Color background1, Color background2, Color background3, Color background4, Color border, Color text, Color textShadow)
        {
            Background1 = background1;
            Background2 = background2;
            Background3 = background3;
            Background4 = background4;
            Border = border;
            Text = text;
            TextShadow = textShadow;
        }

        public Color Background1;
        public Color Background2;
        public Color Background3;
        public Color Background4;
        public Color Border;
        public Color Text;
        public Color TextShadow;
    }
}
