/*
 * An earlier version of the third scene. It builds one recipe-coloured cube and a light. It drives
 * the camera by real seconds through timed phases: a long fly-in, a hold, then a three-second
 * climb while the look target drops. The scene is marked finished at 15 seconds.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Numerics;
using Lanrono.Drawing;
using Lanrono.Maths.Geometry;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
    public class Scene3Old : Scene
    {
        private INode floor1, floor2;
        private INode sphere1, sphere2, sphere3, sphere4, sphere5;
        private INode map1;
        private Light light1;
        public Recipe MuhRecipe { get; set; }

        public override void Initialize()
        {
            Background = Color.Black;
            Camera.SetFieldOfView(1.5655639f).SetScale(1);

            Library.Set(LibValue._2, 0d);
            Library.Set(LibValue._100, 0d);

            new Chef();
            MuhRecipe = Chef.Load("636251797789801872");

            floor1 = ObjectGenerator.DynamicCube(60, 25, 60, MuhRecipe);
            AddChild(floor1);

            floor1.Position = new Vector3(0, 0f, 0);

            light1 = new Light(100f);
            AddChild(light1);
        }
        public override void UpdateScene(TimeSpan elapsed)
        {
            float t = (float)elapsed.TotalSeconds;
            Library.Set(LibValue._100, t);

            if (t < 5f)
            {
                // The camera starts at (10000, 0, 10000) and moves in along the diagonal at 2080
                // units per second. The 150 clamp stops it after about 4.7 seconds ((10000 - 150)
                // / 2080).
                Camera.SetPosition(Math.Max(150f, 10000f - t * 2080f), 0f, Math.Max(150f, 10000f - t * 2080f));
            }
            else if (t < 12f)
            {
                Camera.SetPosition(150, 0f, 150);
            }
            else if (t < 15f)
            {
                float t2 = t - 12f;
                // val eases from 0 toward -1 as (t2 - 2) × 0.3 ramps up. This phase ends at t2 =
                // 3, so val only reaches about cos(0.15π) - 1 ≈ -0.11, which puts the target near
                // y = -2200.
                float val = (float)Math.Cos(Math.Min(1, Math.Max(0, (t2 - 2f) * 0.3f)) * Math.PI / 2) - 1f;
                Camera.SetPosition(150 - (t2 * 10), (float)Math.Tan(Math.Sin(t2)) * 300f * t2, 150 - t2 * 10);
                Camera.SetTarget(0f, val * 20000f, 0f);
            }
            else if (t < 100)
            {
                // Any time from 15 seconds on lands here and ends the scene.
                Finished = true;
            }

            Camera.Update();
        }
    }
}
