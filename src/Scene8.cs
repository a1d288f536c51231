/*
 * A flying-camera scene around one voxel model. The camera and a strong light share a position on
 * a looping path. The look target drifts toward the origin as time passes. Each 2-unit cycle
 * starts with a bright background flash and a narrowed field of view, both driven by one zoom
 * value. Near the end the model shrinks to nothing and the scene finishes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Numerics;
using Lanrono.DemoTest1.Shaders;
using Lanrono.Drawing;
using Lanrono.Maths;
using Lanrono.Maths.Geometry;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
    public class Scene8 : Scene
    {
        private List<Recipe> recipes = new List<Recipe>();
        private INode pipe1;
        private INode light1;
        private INode map1;
        private BlurShader blurShader;

        public Recipe MuhRecipe { get; set; }

        public override void Initialize()
        {
            Background = Color.Black;
            Camera.SetFieldOfView(1.5655639f).SetScale(1);

            Library.Set(LibValue._2, 0d);
            new Chef();

            map1 = VoxelImporter.LoadModel("jolt");
            map1.Position = new Vector3(0, 4, 0);

            light1 = new Light(300f);
            AddChild(light1);
            AddChild(map1);
        }
        public override void UpdateScene(TimeSpan elapsed)
        {
            // About 1.98 units per real second. The 0.35 offset keeps time above zero on the first
            // frame.
            float time = (float)(elapsed.TotalSeconds * 1.9666666666666666167466666666471) * 1.0066f + 0.35f;
            Library.Set(LibValue._2, time);
            Library.Set(LibValue._100, time);

            // The path has x radius 210, z radius 95 and a ±50 vertical bob at half the rate. The
            // light is placed at the same point, so it moves with the camera.
            Vector3 cp = new Vector3((float)Math.Sin(time * 0.5f + 1) * 210, (float)Math.Cos(time * 0.25f + 1) * 50, (float)Math.Cos(time * 0.5f + 1) * 95);
            light1.Position = cp;
            Camera.SetPosition(cp);

            // fx = 96 / time: 96 at time 1 and 6 at time 16, so the target drifts toward the
            // origin.
            float fx = 1f / (time / 64) * 1.5f;
            Camera.SetTarget(fx, 0f, 0f);
            float fov = (float)Math.Abs(Math.Sin(time / 3)) * 1.2f + 1.5f;
            // Halved -log of the 2-unit sawtooth, floored at 0.2. It is large just after each
            // wrap.
            float fovZoom = (float)Math.Max(0.2, -Math.Log(time % 2f)/2);
            // fovC is 50 × fovZoom. The background grey is 10 for most of a cycle and brighter
            // just after each wrap.
            int fovC = (int)(fovZoom * 50);
            Background = ColorMapper.SafeFromArgb(0, fovC, fovC, fovC);
            // Both steps shrink the field of view in proportion to fovZoom, so each cycle starts
            // zoomed in.
            fov *= (1f - fovZoom / 25f);
            fov -= fovZoom / 25f;

            Camera.SetFieldOfView(fov);

            // Scale stays 1 until time 15.5, then drops 3 per unit and hits 0 at about 15.83,
            // before the scene ends at 16.
            map1.Scale = Math.Max(0f, 1 - (Math.Max(15.5f, time) - 15.5f) * 3);
            if (time > 16)
                Finished = true;

            Camera.Update();
        }
    }
}
