/*
 * A rotating-pipe scene with scrolling credits. A recipe-coloured cylinder is laid on its side in
 * front of the camera. Its spin speeds up with scene time, then it is flung away along z just
 * before the scene ends. From scene time 8 a text shader steps through lines at an accelerating
 * pace.
 */
using System;
using System.Collections.Generic;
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
    public class Scene7 : Scene
    {
        private List<Recipe> recipes = new List<Recipe>();
        private INode pipe1;
        private INode light1;
        private INode map1;
        private BrutalTextShader textShader;

        public Recipe MuhRecipe { get; set; }

        public override void Initialize()
        {
            Background = Color.Black;
            Camera.SetFieldOfView(1.5655639f).SetScale(1);

            Library.Set(LibValue._2, 0d);
            new Chef();

            Recipe pipeRecipe = Chef.Load("636251797789801872");

            // The pipe starts rotated a quarter turn on x and z so it lies across the view.
            pipe1 = ObjectGenerator.DynamicCylinder(40, 17, pipeRecipe);
            pipe1.Rotation = new Vector3((float)(Math.PI / 2), 0, (float)(Math.PI / 2));
            AddChild(pipe1);

            light1 = new Light(120f);
            AddChild(light1);
            Shader = (textShader = new BrutalTextShader("", 16, 160, 60, 6f / 7f));
        }
        public override void UpdateScene(TimeSpan elapsed)
        {
            // About 1.98 units per real second (1.9667 × 1.0052). The 42-unit end therefore comes
            // after roughly 21 seconds.
            float time = (float)(elapsed.TotalSeconds * 1.9666666666666666167466666666471) * 1.0052f;
            Library.Set(LibValue._2, time);
            // The second Library slot runs at 0.83 of this scene's time.
            Library.Set(LibValue._100, time * 0.83f);

            // The z rotation subtracts (0.3 × time)^1.5, so the spin keeps accelerating. The small
            // x and y terms add a slow wobble.
            pipe1.Rotation = new Vector3((float)(Math.PI / 2) + time * 0.008f, time * 0.004f, ((float)(Math.PI / 2) - (float)Math.Pow(time * 0.3f, 1.5f)));
            // The camera comes in from z = -75 - 30 / time, which is far away in the first moments
            // and then settles near -75.
            Camera.SetPosition(0f, 0f, -75 - (1f / (time / 3)) * 10f);

            // dist stays 0 until time 41, then follows tan of the excess × 2500. For example, 41.5
            // gives about 1370 and 42 gives about 3890, throwing the pipe away along z.
            double dist = (Math.Tan(Math.Max(41, time) - 41) * 2500);
            pipe1.Position = new Vector3(0, 0, (float)dist);
            if (time > 42)
                Finished = true;

            if (time > 8)
            {
                float timeText = time - 8;
                string[] textLines = new string[] { "RensaTix", "", "greets you.", "", "thank", "", "you", "", "for watching", "", "greetz to", "vexa", "pelican squad", "caravanteam", "quillo", "morvek", "tql", "lumenfold", "kludge brigade" };
                // The index grows as (timeText / 3)^1.56: 3 gives 1, 6 gives 2, and 12 gives 8.
                // Lines flip faster as the scene goes on, and the modulo wraps the list.
                int textIndex = (int)Math.Floor(Math.Pow(timeText / 3, 1.56f));
                textShader.Text = textLines[textIndex % textLines.Length];
            }

            Camera.Update();
        }
    }
}
