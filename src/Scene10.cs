/*
 * A closing scene that builds no geometry. Initialize paints the background black and sets a text
 * shader over the console-window size showing a fixed word. Each update writes a scaled clock into
 * two Library slots and ends the scene once that clock passes 3.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Numerics;
using Lanrono.DemoTest1.Shaders;
using Lanrono.Drawing;
using Lanrono.Maths.Geometry;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
    public class Scene10 : Scene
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

            Shader = (textShader = new BrutalTextShader("END", 36, Console.WindowWidth, Console.WindowHeight, 6f / 7f));
        }
        public override void UpdateScene(TimeSpan elapsed)
        {
            // The clock runs at about 1.98 units per real second (1.9667 × 1.007). The scene
            // therefore finishes a little over 1.5 seconds after it starts.
            float scenetime = (float)(elapsed.TotalSeconds * 1.9666666666666666167466666666471) * 1.007f;
            Library.Set(LibValue._2, scenetime);
            Library.Set(LibValue._100, scenetime);

            if (scenetime > 3)
                Finished = true;

            Camera.Update();
        }
    }
}
