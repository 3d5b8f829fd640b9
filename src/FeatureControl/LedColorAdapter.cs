/*
 * Converts between the palette indices held in LedColor and packed 24-bit RGB integers, using a
 * static table whose rows are taken from the SDK adaptor's RGB constants. LedColor2RGB looks up a
 * row by ColorIndex and packs it, ColorStrip2RGBArray does this for each LED of a strip, and
 * RGBFromColor splits a packed value back into components. ThreeColorLedAdapter reduces a strip to
 * a fixed nine-LED layout of three zones.
 */
using System;

namespace FeatureControl
{
    public class LedColorAdapter
    {
        /// <summary>
        /// Packs the row for Color.ColorIndex as red shifted left 16, green shifted left 8, and
        /// blue in the low byte, so a row {255, 128, 0} gives 0xFF8000. ColorIndex must lie in 0 to
        /// 13, the table's row range; any other index throws IndexOutOfRangeException.
        /// </summary>
        public static int LedColor2RGB(LedColor Color)
        {
            return ((m_ColorArrayRGB[Color.ColorIndex, 0] << 0x10) | (m_ColorArrayRGB[Color.ColorIndex, 1] << 8) | m_ColorArrayRGB[Color.ColorIndex, 2]);
        }

        /// <summary>
        /// Returns one packed value per LED in strip order; an empty strip gives an empty array.
        /// </summary>
        public static int[] ColorStrip2RGBArray(LedColorStrip ColorStrip)
        {
            var colorArray = new int[ColorStrip.Colors.Count];
            for (var index = 0; index < ColorStrip.Colors.Count; index++)
            {
                colorArray[index] = LedColor2RGB(ColorStrip.LedColorGet(index));
            }
            return colorArray;
        }

        /// <summary>
        /// Inverse of LedColor2RGB: each byte is masked and shifted down, so 0xFF8000 gives (255,
        /// 128, 0). Bits above the low 24 are ignored.
        /// </summary>
        public static Tuple<int, int, int> RGBFromColor(int Color)
        {
            var red = (Color & 0xff0000) >> 16;
            var green = (Color & 0xff00) >> 8;
            var blue = (Color & 0xff);
            return Tuple.Create(red, green, blue);
        }

        /// <summary>
        /// Samples LEDs 0, 3 and 6 and repeats each three times, so the result always has nine
        /// LEDs: 0–2 take LED 0's index, 3–5 take LED 3's and 6–8 take LED 6's. The zones hold
        /// whatever indices those LEDs carry, whatever the variable names say. The input needs at
        /// least seven LEDs or LedColorGet throws, and any LEDs beyond those read are ignored.
        /// </summary>
        public static LedColorStrip ThreeColorLedAdapter(LedColorStrip ColorStrip)
        {
            var red = ColorStrip.LedColorGet(0).ColorIndex;
            var yellow = ColorStrip.LedColorGet(3).ColorIndex;
            var green = ColorStrip.LedColorGet(6).ColorIndex;
            return LedColorStrip.Create(new[] { red, red, red, yellow, yellow, yellow, green, green, green });
        }

        /// <summary>
        /// SDK color constants listed in the same order as the rows of m_ColorArrayRGB, from OFF to
        /// ORANGE.
        /// </summary>
        static int[] m_ColorArray =
    {
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.OFF,
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.RED,
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.GREEN,
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.BLUE,
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.YELLOW,
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.CYAN,
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.MAGENTA,
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.WHITE,
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.BLUEVIOLET,
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.VIOLET,
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.AZURE,
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.CHARTEUSE,
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.YELLOWORANGE,
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.ORANGE
    };

        /// <summary>
        /// Each of these arrays copies the first three entries of one SDK RGB constant, for use as
        /// a row of m_ColorArrayRGB.
        /// </summary>
        static int[] m_Color_OFF =
        {
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.OFF[0],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.OFF[1],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.OFF[2]
        };

        static int[] m_Color_RED =
        {
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.RED[0],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.RED[1],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.RED[2]
        };

        static int[] m_Color_GREEN =
        {
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.GREEN[0],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.GREEN[1],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.GREEN[2]
        };
        static int[] m_Color_BLUE =
        {
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.BLUE[0],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.BLUE[1],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.BLUE[2]
        };
        static int[] m_Color_YELLOW =
        {
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.YELLOW[0],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.YELLOW[1],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.YELLOW[2]
        };
        static int[] m_Color_CYAN =
        {
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.CYAN[0],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.CYAN[1],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.CYAN[2]
        };
        static int[] m_Color_MAGENTA =
        {
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.MAGENTA[0],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.MAGENTA[1],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.MAGENTA[2]
        };
        static int[] m_Color_WHITE =
        {
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.WHITE[0],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.WHITE[1],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.WHITE[2]
        };
        static int[] m_Color_BLUEVIOLET =
        {
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.BLUEVIOLET[0],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.BLUEVIOLET[1],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.BLUEVIOLET[2]
        };
        static int[] m_Color_VIOLET =
        {
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.VIOLET[0],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.VIOLET[1],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.VIOLET[2]
        };
        static int[] m_Color_AZURE =
        {
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.AZURE[0],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.AZURE[1],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.AZURE[2]
        };
        static int[] m_Color_CHARTEUSE =
        {
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.CHARTEUSE[0],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.CHARTEUSE[1],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.CHARTEUSE[2]
        };
        static int[] m_Color_YELLOWORANGE =
        {
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.YELLOWORANGE[0],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.YELLOWORANGE[1],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.YELLOWORANGE[2]
        };
        static int[] m_Color_ORANGE =
        {
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.ORANGE[0],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.ORANGE[1],
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR_RGB.ORANGE[2]
        };

        /// <summary>
        /// Row i holds the red, green and blue components for ColorIndex i, with OFF at row 0.
        /// Static field initializers run in textual order, so this table must stay below the
        /// m_Color_ arrays it reads. Moved above them, the type initializer would index null arrays
        /// and throw.
        /// </summary>
        static int[,] m_ColorArrayRGB =
        {
        { m_Color_OFF[0], m_Color_OFF[1], m_Color_OFF[2] },
        { m_Color_RED[0], m_Color_RED[1], m_Color_RED[2] },
        { m_Color_GREEN[0], m_Color_GREEN[1], m_Color_GREEN[2] },
        { m_Color_BLUE[0], m_Color_BLUE[1], m_Color_BLUE[2] },
        { m_Color_YELLOW[0], m_Color_YELLOW[1], m_Color_YELLOW[2] },
        { m_Color_CYAN[0], m_Color_CYAN[1], m_Color_CYAN[2] },
        { m_Color_MAGENTA[0], m_Color_MAGENTA[1], m_Color_MAGENTA[2] },
        { m_Color_WHITE[0], m_Color_WHITE[1], m_Color_WHITE[2] },
        { m_Color_BLUEVIOLET[0], m_Color_BLUEVIOLET[1], m_Color_BLUEVIOLET[2] },
        { m_Color_VIOLET[0], m_Color_VIOLET[1], m_Color_VIOLET[2] },
        { m_Color_AZURE[0], m_Color_AZURE[1], m_Color_AZURE[2] },
        { m_Color_CHARTEUSE[0], m_Color_CHARTEUSE[1], m_Color_CHARTEUSE[2] },
        { m_Color_YELLOWORANGE[0], m_Color_YELLOWORANGE[1], m_Color_YELLOWORANGE[2] },
        { m_Color_ORANGE[0], m_Color_ORANGE[1], m_Color_ORANGE[2] },
    };
    }
}
