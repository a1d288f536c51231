/*
 * A credits scene built around a single voxel model. On each update the camera circles it at
 * radius 450. The model rises from far below toward the origin. The field of view jitters, and the
 * camera scale grows after the first few seconds. A text shader steps through a list of lines on a
 * fixed interval. It runs on real seconds and ends after 33 of them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Numerics;
using Lanrono.DemoTest1.Shaders;
using Lanrono.Drawing;
using Lanrono.Maths.Geometry;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
    public class Scene6 : Scene
    {
        private INode floor1, pillar1;
        private INode sphere1, sphere2, sphere3, sphere4, sphere5;
        private INode map1;
        private SnazzyTextShader snazzyShader;

        public Recipe MuhRecipe1 { get; set; }

        public override void Initialize()
        {
            Background = Color.Black;
            Camera.SetFieldOfView(1.36136f).SetScale(1);

            Library.Set(LibValue._2, 0d);

            map1 = VoxelImporter.LoadModel("tg");
            AddChild(map1);

            Shader = (snazzyShader = new SnazzyTextShader("123456789", 16, Console.LargestWindowWidth, Console.LargestWindowHeight, 6f / 7f));
        }
        public override void UpdateScene(TimeSpan elapsed)
        {
            float time = (float)elapsed.TotalSeconds;
            Library.Set(LibValue._2, time);

            Vector3 cp = new Vector3((float)Math.Sin(time * 0.7) * 450, 0, (float)Math.Cos(time * 0.7) * 450);
            Camera.SetPosition(cp.X, cp.Y, cp.Z);
            // y = -100 / t³. The model is at -100 after one second and -12.5 after two, so it
            // rises toward the origin.
            map1.Position = new Vector3(0, -(100f / (float)Math.Pow(time, 3)), 0);
            // tan(sin(15t) + 0.4) / 30, clamped to 0–1, adds a fast, spiky widening to the base
            // field of view.
            Camera.SetFieldOfView(1.4294279f + (float)Math.Max(0.0, Math.Min(1.0, (Math.Tan((Math.Sin(time * 15) + 0.4f)) / 30))));

            string[] textLines = new string[] { "", "", "", "RensaTix", "greets you.", "coding:", "nebulo", "tracking:", "tonewright", "thank", "you", "for watching" };
            // A new line every 2.33 seconds. The three leading empty entries keep the screen blank
            // for the first 7 seconds, and the modulo wraps the list.
            int textIndex = (int)Math.Floor(time / 2.3333411f);
            snazzyShader.Text = textLines[textIndex % textLines.Length];

            // Scale stays 1 until t² passes 10, about 3.2 seconds. It then grows with the square
            // of time.
            Camera.SetScale(1f + (Math.Max(0, (float)Math.Pow(time, 2) - 10f)) * 0.05f);

            if (time > 33)
                Finished = true;

            Camera.Update();
        }
    }
}
