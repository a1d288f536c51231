using System.Collections.Generic;
using System.Drawing;
using System.Numerics;
using Lanrono.World.Nodes;

namespace Lanrono.Maths.Geometry
{
    /// <summary>
    /// A surface kept as points one unit apart, each with a colour.
    /// </summary>
    public class Shape : Node
    {
        public Shape()
        {
        }

        public Shape(IEnumerable<Vector3> points, Color color)
        {
            foreach (Vector3 point in points)
            {
                Add(point, color);
            }
        }

        public List<Vector3> Points { get; } = new List<Vector3>();

        public List<Color> Colors { get; } = new List<Color>();

        public void Add(Vector3 point, Color color)
        {
            Points.Add(point);
            Colors.Add(color);
        }

        /// <summary>Sets the colours for the frame about to be drawn; a plain shape keeps its own.</summary>
        public virtual void Paint()
        {
        }
    }
}
