using System;
using System.Drawing;
using Lanrono.Maths;

namespace Lanrono.DemoTest1.Shaders
{
    /// <summary>
    /// Draws its text with each letter's colour running through the hues along the text and with
    /// time.
    /// </summary>
    public class SnazzyTextShader : TextShader
    {
        public SnazzyTextShader(string text, float size, int width, int height, float ratio) : base(text, size, width, height, ratio)
        {
        }

        public override void Apply(Color[,] frame, TimeSpan elapsed)
        {
            Draw(frame, 0, 0, letter => ColorMapper.ShiftHue(Color.Red, (double)letter / Text.Length + elapsed.TotalSeconds / 2));
        }
    }
}
