using System;
using System.Collections.Generic;
using System.Drawing;
using System.Numerics;
using Lanrono.Maths;
using Lanrono.Maths.Geometry;
using Lanrono.World;

namespace Lanrono.Nodes.Dynamic
{
    /// <summary>
    /// A shape coloured anew from its recipe and the library each frame, so that a changed recipe
    /// shows at once.
    /// </summary>
    public class DynamicShape : Shape
    {
        private readonly Recipe recipe;

        public DynamicShape(Recipe recipe, IEnumerable<Vector3> points) : base(points, Color.Black)
        {
            this.recipe = recipe;
        }

        public override void Paint()
        {
            Color color = ColorMapper.ShiftHue(Color.FromArgb(recipe.R, recipe.G, recipe.B), Library.Get(LibValue.HSVHue));
            double phase = Math.PI * Library.Get(recipe.Input);
            for (int i = 0; i < Points.Count; i++)
            {
                Vector3 point = Points[i];
                Colors[i] = ColorMapper.Dim(color, 0.6 + 0.4 * Math.Sin((point.X + point.Y + point.Z) / recipe.Stripe + phase));
            }
        }
    }
}
