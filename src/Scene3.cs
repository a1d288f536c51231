/*
 * An end-credits scene. A recipe-coloured core sphere sits at the origin. Five small lit spheres
 * chase each other around it in a vertical circle. A text shader, shaken by a growing jitter,
 * steps through a list of lines. The update runs in a fixed order: it derives a scaled scene time,
 * pushes it into the Library, computes the jitter, and picks the current text line. It then places
 * the spheres, pulses the field of view and moves the camera. The scene ends once scene time
 * passes 40.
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
    public class Scene3 : World.Nodes.Scene
    {
        private INode anchor, floor1, floor2;
        private INode core1, core2;
        private INode sphere1, sphere2, sphere3, sphere4, sphere5;
        private INode map1;
        private Light light1;
        private BrutalTextShader textShader;

        public Recipe MuhRecipe { get; set; }
        public Recipe MuhRecipe2 { get; set; }

        public override void Initialize()
        {
            Background = Color.Black;
            Camera.SetFieldOfView(1.5655639f).SetScale(1);

            Library.Set(LibValue._2, 0d);

            new Chef();
            // Two recipes are loaded by id. The first colours the core; the second is shared by
            // all five orbiting spheres.
            MuhRecipe = Chef.Load("636250274824879381");
            MuhRecipe2 = Chef.Load("636303933206706375");

            core1 = ObjectGenerator.DynamicSphere(16, MuhRecipe);
            AddChild(core1);
            core1.Position = new Vector3(0, 0, 0);

            core2 = ObjectGenerator.Sphere(14, Color.Black);
            core2.Position = new Vector3(0, 0, 0);

            anchor = new Node();
            anchor.Position = new Vector3(0, 0, 0);
            AddChild(anchor);

            sphere1 = ObjectGenerator.DynamicSphere(2, MuhRecipe2);
            anchor.AddChild(sphere1);

            sphere2 = ObjectGenerator.DynamicSphere(2, MuhRecipe2);
            anchor.AddChild(sphere2);

            sphere3 = ObjectGenerator.DynamicSphere(2, MuhRecipe2);
            anchor.AddChild(sphere3);

            sphere4 = ObjectGenerator.DynamicSphere(2, MuhRecipe2);
            anchor.AddChild(sphere4);

            sphere5 = ObjectGenerator.DynamicSphere(2, MuhRecipe2);
            anchor.AddChild(sphere5);

            // Each orbiting sphere carries its own light, so the five lights move with the chain.
            sphere1.AddChild(new Light(50f));
            sphere2.AddChild(new Light(50f));
            sphere3.AddChild(new Light(50f));
            sphere4.AddChild(new Light(50f));
            sphere5.AddChild(new Light(50f));

            // The shader starts with empty text. Lines are only assigned once scene time passes 9.
            Shader = (textShader = new BrutalTextShader("", 16, 160, 60, 6f / 7f));
        }
        public override void UpdateScene(TimeSpan elapsed)
        {
            // scenetime advances about 0.99 units per real second (1.9667 × 1.007 / 2). The
            // 40-unit limit is therefore roughly 40 real seconds.
            float time = (float)(elapsed.TotalSeconds * 1.9666666666666666167466666666471) * 1.007f;
            float scenetime = time / 2;
            float t2 = scenetime / 2;
            // The Library value grows faster than linearly. For example, scenetime 8 gives t2 4
            // and sends 4^1.5 = 8.
            Library.Set(LibValue._2, Math.Pow(t2, 1.5));
            // mt is a sawtooth with period 0.05 and raw height up to 5, scaled by (scenetime/10)^4
            // / 10. At scenetime 10 it peaks near 0.5; at 20 it peaks near 8. The text and camera
            // shake harder as the scene goes on.
            float mt = (scenetime % 0.05f) * 100f * ((float)Math.Pow(scenetime / 10, 4) / 10f);
            textShader.XPos = (mt * 0.2f);
            textShader.YPos = (mt * 0.1f);
            if (scenetime > 40)
                Finished = true;

            // The x and z terms use different rates (4 and 2 × 1.067). The camera traces a
            // figure-like path of amplitude 200 at y = -20 rather than a circle.
            Vector3 cp = new Vector3((float)Math.Sin(scenetime * 4 * 1.067f + 1) * 200, -20f, (float)Math.Cos(scenetime * 2 * 1.067f + 1) * 200);
            if (scenetime > 9)
            {
                float timeText = scenetime - 9;
                string[] textLines = new string[] { "RensaTix", "", "greets you.", "", "thank", "", "you", "", "for watching", "", "greetz to", "vexa", "pelican squad", "caravanteam", "quillo", "morvek", "tql", "lumenfold", "kludge brigade" };
                // Squaring the elapsed text time makes lines change faster and faster: timeText 3
                // gives index 1, 6 gives 4, and 9 gives 9. The modulo wraps back to the first
                // line.
                int textIndex = (int)Math.Floor(Math.Pow(timeText / 3, 2f));
                textShader.Text = textLines[textIndex % textLines.Length];
            }

            // Successive spheres lag by 0.4 so the five form a trailing chain. Each circles at
            // radius 40 in the x–y plane.
            float time2 = scenetime;
            float time3 = scenetime - 0.4f;
            float time4 = scenetime - 0.8f;
            float time5 = scenetime - 1.2f;
            float time6 = scenetime - 1.6f;
            sphere1.Position = new Vector3((float)Math.Sin(time2 * 3) * 40f, (float)Math.Cos(time2 * 3) * 40f, 0f);
            sphere2.Position = new Vector3((float)Math.Sin(time3 * 3) * 40f, (float)Math.Cos(time3 * 3) * 40f, 0f);
            sphere3.Position = new Vector3((float)Math.Sin(time4 * 3) * 40f, (float)Math.Cos(time4 * 3) * 40f, 0f);
            sphere4.Position = new Vector3((float)Math.Sin(time5 * 3) * 40f, (float)Math.Cos(time5 * 3) * 40f, 0f);
            sphere5.Position = new Vector3((float)Math.Sin(time6 * 3) * 40f, (float)Math.Cos(time6 * 3) * 40f, 0f);

            // -log of the 2-unit sawtooth is large just after each wrap (0.1 gives about 2.3). It
            // falls to the 0.2 floor once the remainder passes about 0.82. The field of view
            // narrows sharply at each cycle start, then settles.
            float fovZoom = (float)Math.Max(0.2, -Math.Log(scenetime % 2f));
            Camera.SetFieldOfView(1.5655639f - fovZoom * 0.1f);
            // Target x starts at 700 at scenetime 0 (300 minus -400). It slides linearly to 0 at
            // scenetime 3.5 and stays there. mt adds shake to x and y.
            Camera.SetTarget((300f - Math.Min(300f, (scenetime - 2f) * 200f)) + mt, mt, 0f);
            Camera.SetPosition(cp);

            Camera.Update();
        }
    }
}
