using System;
using System.Drawing;
using Lanrono.Drawing;
using Lanrono.Maths;

namespace Lanrono.DemoTest1.Shaders
{
    /// <summary>
    /// Fades the frame in from black between the scene's seconds from and to, or out when from
    /// is after to.
    /// </summary>
    public class FadeInShader : Shader
    {
        private readonly float from, to;

        public FadeInShader(float from, float to)
        {
            this.from = from;
            this.to = to;
        }

        public override void Apply(Color[,] frame, TimeSpan elapsed)
        {
            double factor = Math.Clamp((elapsed.TotalSeconds - from) / (to - from), 0, 1);
            for (int x = 0; x < frame.GetLength(0); x++)
            {
                for (int y = 0; y < frame.GetLength(1); y++)
                {
                    frame[x, y] = ColorMapper.Dim(frame[x, y], factor);
                }
            }
        }
    }
}
