/*
 * A palette-cycling scene. A sphere and a sideways cylinder share one recipe. Each update copies
 * the colour channels of the next recipe from a list of 23 into that shared recipe, advancing one
 * entry every 2 units of scene time. Scene time also drives a spinning pipe and a receding camera.
 * A per-cycle time makes the ball rush in and swell and the field of view pulse. The scene ends
 * after one pass through the list.
 */
using System;
using System.Collections.Generic;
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
    public class Scene4r2 : Scene
    {
        private List<Recipe> recipes = new List<Recipe>();
        private int recipeIndex = 0;

        private INode pipe1;
        private INode light1;
        private INode ball1;
        private Shaders.SnazzyTextShader snazzyShader;

        public Recipe MuhRecipe { get; set; }

        public override void Initialize()
        {
            Background = Color.Black;
            Camera.SetFieldOfView(1.5655639f).SetScale(1);

            Library.Set(LibValue._2, 0d);
            new Chef();
            // Each of these recipes supplies colours for one 2-unit slot of scene time, in list
            // order.
            recipes.Add(Chef.Load("636309199511277352"));
            recipes.Add(Chef.Load("636309199889793364"));
            recipes.Add(Chef.Load("636309199932665614"));
            recipes.Add(Chef.Load("636309200295050773"));
            recipes.Add(Chef.Load("636309200512373512"));
            recipes.Add(Chef.Load("636309209562770345"));
            recipes.Add(Chef.Load("636309209096207676"));
            recipes.Add(Chef.Load("636309208996303166"));
            recipes.Add(Chef.Load("636309208584423763"));
            recipes.Add(Chef.Load("636309208400781194"));
            recipes.Add(Chef.Load("636309672164734169"));
            recipes.Add(Chef.Load("636309672371811108"));
            recipes.Add(Chef.Load("636309672920972888"));
            recipes.Add(Chef.Load("636309673002046916"));
            recipes.Add(Chef.Load("636309673215952800"));
            recipes.Add(Chef.Load("636309673396187178"));
            recipes.Add(Chef.Load("636309673416856176"));
            recipes.Add(Chef.Load("636309673641717778"));
            recipes.Add(Chef.Load("636309674183774710"));
            recipes.Add(Chef.Load("636309675391819343"));
            recipes.Add(Chef.Load("636309675679727063"));
            recipes.Add(Chef.Load("636309675708929726"));
            recipes.Add(Chef.Load("636309670806222402"));

            // This recipe is the one both objects are built from. Its R, G and B are overwritten
            // every frame.
            MuhRecipe = Chef.Load("636309672143052265");

            ball1 = ObjectGenerator.DynamicSphere(14, MuhRecipe);
            ball1.Position = new Vector3(0f, 0f, 70f);
            AddChild(ball1);

            pipe1 = ObjectGenerator.DynamicCylinder(20, 20, MuhRecipe);
            pipe1.Rotation = new Vector3((float)(Math.PI / 2), 0, (float)(Math.PI / 2));
            AddChild(pipe1);

            light1 = new Light(120f);
            AddChild(light1);
        }
        public override void UpdateScene(TimeSpan elapsed)
        {
            // The 0.25 offset keeps scene time above zero from the first frame. After scenetime is
            // saved, time is wrapped into a 0–2 cycle.
            float time = (float)(elapsed.TotalSeconds * 1.9666666666666666167466666666471) * 1.007f + 0.25f;
            float scenetime = time;
            time %= 2f;
            Library.Set(LibValue._2, time);
            Library.Set(LibValue._100, scenetime);

            // One list entry per 2 units, wrapped by the count. For example, scenetime 9.3 gives
            // 4.65 and index 4.
            int recipeIndex = ((int)(scenetime / 2f % recipes.Count));
            Recipe recipe = recipes.ElementAt(recipeIndex);
            // Only the channels are copied into the existing shared recipe. The objects keep
            // referring to the same Recipe instance while their colours change.
            MuhRecipe.R = recipe.R;
            MuhRecipe.G = recipe.G;
            MuhRecipe.B = recipe.B;
            // 23 recipes × 2 = 46 units. At about 1.98 units per second after the 0.25 start, that
            // is roughly 23 real seconds.
            if (scenetime > recipes.Count * 2)
                Finished = true;

            pipe1.Rotation = new Vector3((float)(Math.PI / 2), 0f, (float)(Math.PI / 2) - scenetime * 0.2f);
            // z = -75 - 30 / scenetime. The camera starts at -195 when scenetime is 0.25 and
            // closes to -85 by scenetime 3.
            Vector3 cp = new Vector3(0f, 0f, -75 - (1f / (scenetime / 3)) * 10f);
            Camera.SetPosition(cp);

            // Within each cycle the ball sits at z = 70 + 30 / time. It starts far away (130 at
            // time 0.5) and comes in to 85 at time 2.
            ball1.Position = new Vector3(0f, 0f, 70f + (1f / (time / 3)) * 10f);
            // Scale stays 1 until cycle time 0.9, then grows 10 per unit, reaching 12 at the end
            // of the cycle.
            ball1.Scale = 1f + (Math.Max(0.9f, time) - 0.9f) * 10f;

            // Like the other scenes' zoom pulse, but on a 1-unit cycle, so the field of view jumps
            // twice per palette slot.
            float fovZoom = (float)Math.Max(0.2, -Math.Log(time % 1f));
            Camera.SetFieldOfView(1.5655639f - fovZoom * 0.1f);

            Camera.Update();
        }
    }
}
