/*
 * A short interval scene with no geometry. It sets a black background and a field of view. On each
 * update it writes a speed-scaled clock into two Library slots and ends once that clock passes 2.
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
    public class Scene9 : Scene
    {
        private List<Recipe> recipes = new List<Recipe>();
        private INode pipe1;
        private INode light1;
        private INode map1;
        private BlurShader blurShader;

        public Recipe MuhRecipe { get; set; }

        private float speed = 1.2f;

        /// <summary>
        /// The constructor always assigns speed. The field's 1.2 initializer is replaced, and the
        /// default argument makes it 1.17.
        /// </summary>
        public Scene9(float speed = 1.17f)
        {
            this.speed = speed;
        }

        public override void Initialize()
        {
            Background = Color.Black;
            Camera.SetFieldOfView(1.5655639f).SetScale(1);

            Library.Set(LibValue._2, 0d);
            new Chef();
        }
        public override void UpdateScene(TimeSpan elapsed)
        {
            // With the default speed of 1.17 the clock runs at about 2.3 units per second. The
            // scene therefore finishes after roughly 0.87 seconds; a larger speed shortens it.
            float scenetime = (float)(elapsed.TotalSeconds * 1.9666666666666666167466666666471) * speed;
            Library.Set(LibValue._2, scenetime);
            Library.Set(LibValue._100, scenetime);

            if (scenetime > 2)
                Finished = true;

            Camera.Update();
        }
    }
}
