using System;

namespace Lanrono.World
{
    /// <summary>
    /// Holds one number for each <see cref="LibValue"/>: scenes set them each frame and dynamic
    /// shapes read them when they are drawn.
    /// </summary>
    public static class Library
    {
        private static readonly double[] values = new double[Enum.GetValues<LibValue>().Length];

        public static void Set(LibValue key, double value)
        {
            values[(int)key] = value;
        }

        public static double Get(LibValue key)
        {
            return values[(int)key];
        }
    }
}
