using System;
using System.Drawing;

namespace Lanrono.Maths
{
    /// <summary>
    /// Colour arithmetic: clamped construction, hue shifts and dimming.
    /// </summary>
    public static class ColorMapper
    {
        public static Color SafeFromArgb(int a, int r, int g, int b)
        {
            return Color.FromArgb(Math.Clamp(a, 0, 255), Math.Clamp(r, 0, 255), Math.Clamp(g, 0, 255), Math.Clamp(b, 0, 255));
        }

        /// <summary>Turns the colour's hue by the given number of whole turns, keeping saturation and value.</summary>
        public static Color ShiftHue(Color color, double turns)
        {
            double max = Math.Max(color.R, Math.Max(color.G, color.B));
            double min = Math.Min(color.R, Math.Min(color.G, color.B));
            double hue = color.GetHue() / 360.0 + turns;
            hue = (hue - Math.Floor(hue)) * 6;
            // The channel between the largest and the smallest rises and falls across the six sectors.
            double middle = min + (max - min) * (1 - Math.Abs(hue % 2 - 1));
            (double r, double g, double b) = (int)hue switch
            {
                0 => (max, middle, min),
                1 => (middle, max, min),
                2 => (min, max, middle),
                3 => (min, middle, max),
                4 => (middle, min, max),
                _ => (max, min, middle),
            };
            return SafeFromArgb(color.A, (int)Math.Round(r), (int)Math.Round(g), (int)Math.Round(b));
        }

        /// <summary>Multiplies each colour part by a factor from 0 to 1.</summary>
        public static Color Dim(Color color, double factor)
        {
            return Color.FromArgb((int)(color.R * factor), (int)(color.G * factor), (int)(color.B * factor));
        }
    }
}
