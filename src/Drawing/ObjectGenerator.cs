/*
 * Turns box, ball and open-tube sizes into surface points spaced at most one unit apart and
 * centred on the origin, and wraps them in a one-colour Shape or a recipe-coloured DynamicShape.
 * Steps makes every length a whole count of at least one, and positions are laid out as fractions
 * of that count. CubePoints keeps the faces of a grid; SpherePoints and DynamicCylinder stack
 * rings from AddRing, each ring sized by its own circumference.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Numerics;
using Lanrono.Maths.Geometry;
using Lanrono.Nodes.Dynamic;

namespace Lanrono.Drawing
{
    /// <summary>
    /// Builds cubes, spheres and tubes as shapes of points one unit apart, centred on their origin.
    /// </summary>
    public static class ObjectGenerator
    {
        public static Shape Cube(float width, float height, float depth, Color color)
        {
            return new Shape(CubePoints(width, height, depth), color);
        }

        public static Shape Sphere(float radius)
        {
            return Sphere(radius, Color.White);
        }

        public static Shape Sphere(float radius, Color color)
        {
            return new Shape(SpherePoints(radius), color);
        }

        public static DynamicShape DynamicCube(float width, float height, float depth, Recipe recipe)
        {
            return new DynamicShape(recipe, CubePoints(width, height, depth));
        }

        public static DynamicShape DynamicSphere(float radius, Recipe recipe)
        {
            return new DynamicShape(recipe, SpherePoints(radius));
        }

        /// <summary>The open side of a tube along the local Y axis.</summary>
        public static DynamicShape DynamicCylinder(float radius, float height, Recipe recipe)
        {
            List<Vector3> points = new List<Vector3>();
            // Rings sit at fractions from -0.5 to 0.5 of the height, with no caps: height 3 gives
            // 4 rings at y = -1.5, -0.5, 0.5 and 1.5.
            int rows = Steps(height);
            for (int i = 0; i <= rows; i++)
            {
                AddRing(points, radius, height * ((float)i / rows - 0.5f));
            }
            return new DynamicShape(recipe, points);
        }

        private static List<Vector3> CubePoints(float width, float height, float depth)
        {
            List<Vector3> points = new List<Vector3>();
            int columns = Steps(width), rows = Steps(height), layers = Steps(depth);
            for (int i = 0; i <= columns; i++)
            {
                for (int j = 0; j <= rows; j++)
                {
                    for (int k = 0; k <= layers; k++)
                    {
                        // Keeps only points with an index on a bound, so the inside stays empty: a
                        // 2 by 2 by 2 cube keeps 26 of its 27 grid points.
                        if (i == 0 || i == columns || j == 0 || j == rows || k == 0 || k == layers)
                        {
                            points.Add(new Vector3(width * ((float)i / columns - 0.5f), height * ((float)j / rows - 0.5f), depth * ((float)k / layers - 0.5f)));
                        }
                    }
                }
            }
            return points;
        }

        private static List<Vector3> SpherePoints(float radius)
        {
            List<Vector3> points = new List<Vector3>();
            // π·radius is the pole-to-pole half circle; radius 2 gives 7 steps and 8 rings, and
            // each pole ring gets a single point.
            int rings = Steps(MathF.PI * radius);
            for (int i = 0; i <= rings; i++)
            {
                float latitude = MathF.PI * i / rings;
                AddRing(points, radius * MathF.Sin(latitude), radius * MathF.Cos(latitude));
            }
            return points;
        }

        /// <summary>Adds a circle about the Y axis at height y, its points one unit apart.</summary>
        private static void AddRing(List<Vector3> points, float radius, float y)
        {
            int count = Steps(2 * MathF.PI * radius);
            for (int i = 0; i < count; i++)
            {
                // Stopping short of a full turn avoids repeating the first point; radius 1 gives 7
                // points.
                float angle = 2 * MathF.PI * i / count;
                points.Add(new Vector3(radius * MathF.Cos(angle), y, radius * MathF.Sin(angle)));
            }
        }

        /// <summary>How many steps of at most one unit span the length.</summary>
        private static int Steps(float length)
        {
            // Never below one, so callers never divide by zero: 2.1 gives 3, and zero or less
            // gives 1.
            return Math.Max(1, (int)MathF.Ceiling(length));
        }
    }
}
