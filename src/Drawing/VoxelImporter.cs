using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using Lanrono.Maths.Geometry;

namespace Lanrono.Drawing
{
    /// <summary>
    /// Loads voxel models from the Models folder beside the program: one voxel a line, as
    /// <c>x y z r g b</c>.
    /// </summary>
    public static class VoxelImporter
    {
        public static Shape LoadModel(string name)
        {
            Shape shape = new Shape();
            foreach (string line in File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Models", name + ".txt")))
            {
                int[] voxel = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
                shape.Add(new Vector3(voxel[0], voxel[1], voxel[2]), Color.FromArgb(voxel[3], voxel[4], voxel[5]));
            }
            return shape;
        }
    }
}
