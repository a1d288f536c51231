using System;
using System.Drawing;

namespace Lanrono.Drawing
{
    /// <summary>
    /// An effect run on each finished frame, indexed [x, y].
    /// </summary>
    public abstract class Shader
    {
        public abstract void Apply(Color[,] frame, TimeSpan elapsed);
    }
}
