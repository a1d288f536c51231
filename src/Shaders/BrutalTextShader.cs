using System;
using System.Drawing;

namespace Lanrono.DemoTest1.Shaders
{
    /// <summary>
    /// Draws its text in white, moved by <see cref="XPos"/> and <see cref="YPos"/> canvas cells.
    /// </summary>
    public class BrutalTextShader : TextShader
    {
        public BrutalTextShader(string text, float size, int width, int height, float ratio) : base(text, size, width, height, ratio)
        {
        }

        public float XPos { get; set; }

        public float YPos { get; set; }

        public override void Apply(Color[,] frame, TimeSpan elapsed)
        {
            Draw(frame, XPos, YPos, letter => Color.White);
        }
    }
}
