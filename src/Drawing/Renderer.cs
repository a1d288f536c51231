/*
 * Renders a scene graph into a width-by-height grid of colours and writes it to the console as
 * spaces with 24-bit background colours. Play initializes the scene once, then, until the scene
 * sets Finished, reads the clock, updates, renders and writes. Render clears to the background
 * with an infinite depth buffer and uses Collect to gather world-space lights and shapes. It then
 * projects each shape point through the camera into a block of cells, kept only where that point
 * is nearest, and ends with the scene's shader.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Numerics;
using System.Text;
using Lanrono.Maths;
using Lanrono.Maths.Geometry;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.Drawing
{
    /// <summary>
    /// Draws scenes as frames of coloured cells and plays them in the console, a cell being about
    /// twice as tall as it is wide.
    /// </summary>
    public class Renderer
    {
        private readonly int width, height;

        public Renderer(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Initializes the scene, then updates, draws and writes it until it is finished.</summary>
        public void Play(Scene scene)
        {
            scene.Initialize();
            Stopwatch clock = Stopwatch.StartNew();
            while (!scene.Finished)
            {
                // Read once so the update and the shader see the same moment.
                TimeSpan elapsed = clock.Elapsed;
                scene.UpdateScene(elapsed);
                Write(Render(scene, elapsed));
            }
        }

        public Color[,] Render(Scene scene, TimeSpan elapsed)
        {
            Color[,] frame = new Color[width, height];
            float[,] depths = new float[width, height];
            // Rebuilt from R, G and B, which makes the background opaque.
            Color background = Color.FromArgb(scene.Background.R, scene.Background.G, scene.Background.B);
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    frame[x, y] = background;
                    depths[x, y] = float.PositiveInfinity;
                }
            }

            List<(Vector3 Position, float Range)> lights = new List<(Vector3, float)>();
            List<(Shape Shape, Matrix4x4 World, float Scale)> shapes = new List<(Shape, Matrix4x4, float)>();
            Collect(scene, Matrix4x4.Identity, 1, lights, shapes);

            Camera camera = scene.Camera;
            // Rows that one unit spans at a depth of one unit; a column is half as wide as a row is tall.
            float rowsPerUnit = camera.Scale / MathF.Tan(camera.FieldOfView / 2) * height / 2;
            foreach ((Shape shape, Matrix4x4 world, float scale) in shapes)
            {
                // Paint runs before Colors is read, so dynamic shapes show this frame's colours.
                shape.Paint();
                for (int i = 0; i < shape.Points.Count; i++)
                {
                    Vector3 point = Vector3.Transform(shape.Points[i], world);
                    Vector3 seen = Vector3.Transform(point, camera.View);
                    // The look-at view faces its own -Z, so points in front get a positive depth.
                    float depth = -seen.Z;
                    float rows = rowsPerUnit / depth;
                    // Columns double because a cell is half as wide as tall, and rows grow
                    // downwards. With field of view π/2 and 20 rows, rowsPerUnit is 10, so the
                    // origin seen from 10 units away lands at (20, 10).
                    float x = width / 2f + seen.X * rows * 2, y = height / 2f - seen.Y * rows;
                    if (!(depth > 0) || !float.IsFinite(x) || !float.IsFinite(y))
                    {
                        continue;
                    }
                    // Half-width in columns, scaled by the accumulated node scale and never under
                    // one cell; a span of 1 at (20, 10) covers columns 19 and 20 of row 10.
                    float span = Math.Max(1, rows * scale);
                    int left = Cell(x - span, width), right = Cell(x + span, width);
                    int top = Cell(y - span / 2, height), bottom = Cell(y + span / 2, height);
                    // Empty means not yet lit, so lighting is worked out only once the point wins
                    // a cell.
                    Color color = Color.Empty;
                    for (int column = left; column < right; column++)
                    {
                        for (int row = top; row < bottom; row++)
                        {
                            if (depth < depths[column, row])
                            {
                                if (color.IsEmpty)
                                {
                                    // Ambient 0.3 plus each light's falloff, which is zero beyond
                                    // its range: a light 5 units away with range 10 adds 0.5,
                                    // giving 0.8.
                                    double light = 0.3 + lights.Sum(l => Math.Max(0, 1 - Vector3.Distance(l.Position, point) / l.Range));
                                    color = ColorMapper.Dim(shape.Colors[i], Math.Min(1, light));
                                }
                                frame[column, row] = color;
                                depths[column, row] = depth;
                            }
                        }
                    }
                }
            }

            scene.Shader?.Apply(frame, elapsed);
            return frame;
        }

        private static int Cell(float position, int size)
        {
            // Clamps to [0, size] because callers use the result as an exclusive bound, so blocks
            // lying off-screen become empty ranges.
            return (int)Math.Clamp(MathF.Floor(position + 0.5f), 0, size);
        }

        /// <summary>Gathers the world positions of the lights and the world transforms of the shapes.</summary>
        private static void Collect(INode node, Matrix4x4 parent, float parentScale, List<(Vector3, float)> lights, List<(Shape, Matrix4x4, float)> shapes)
        {
            // System.Numerics uses row vectors, so the factors apply left to right: scale,
            // rotations about X, Y and Z, translation, then the parent's transform.
            Matrix4x4 world = Matrix4x4.CreateScale(node.Scale)
                * Matrix4x4.CreateRotationX(node.Rotation.X)
                * Matrix4x4.CreateRotationY(node.Rotation.Y)
                * Matrix4x4.CreateRotationZ(node.Rotation.Z)
                * Matrix4x4.CreateTranslation(node.Position)
                * parent;
            float scale = node.Scale * parentScale;
            if (node is Light light)
            {
                lights.Add((world.Translation, light.Range));
            }
            if (node is Shape shape)
            {
                shapes.Add((shape, world, scale));
            }
            foreach (INode child in node.Children)
            {
                Collect(child, world, scale, lights, shapes);
            }
        }

        /// <summary>Writes the frame from the top left corner, a space with a 24-bit background colour a cell.</summary>
        private static void Write(Color[,] frame)
        {
            StringBuilder text = new StringBuilder("\x1b[H");
            int last = 0;
            for (int y = 0; y < frame.GetLength(1); y++)
            {
                if (y > 0)
                {
                    text.Append('\n');
                }
                for (int x = 0; x < frame.GetLength(0); x++)
                {
                    Color color = frame[x, y];
                    // A colour code is sent only when the colour changes, so a run of one colour
                    // costs one code.
                    if (color.ToArgb() != last)
                    {
                        text.Append($"\x1b[48;2;{color.R};{color.G};{color.B}m");
                        last = color.ToArgb();
                    }
                    text.Append(' ');
                }
            }
            Console.Write(text.Append("\x1b[0m"));
        }
    }
}
