using System;
using System.Drawing;
using Lanrono.Drawing;

namespace Lanrono.DemoTest1.Shaders
{
    /// <summary>
    /// Makes each cell the mean of itself and its four neighbours; at the edges the edge cell
    /// stands in for the missing neighbour.
    /// </summary>
    public class BlurShader : Shader
    {
        private static readonly (int X, int Y)[] offsets = { (0, 0), (1, 0), (-1, 0), (0, 1), (0, -1) };

        public override void Apply(Color[,] frame, TimeSpan elapsed)
        {
            Color[,] source = (Color[,])frame.Clone();
            int width = frame.GetLength(0), height = frame.GetLength(1);
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    int r = 0, g = 0, b = 0;
                    foreach ((int dx, int dy) in offsets)
                    {
                        Color color = source[Math.Clamp(x + dx, 0, width - 1), Math.Clamp(y + dy, 0, height - 1)];
                        r += color.R;
                        g += color.G;
                        b += color.B;
                    }
                    frame[x, y] = Color.FromArgb(r / offsets.Length, g / offsets.Length, b / offsets.Length);
                }
            }
        }
    }
}
