/*
 * Sets up a sphere, a rotated cylinder and a light, then drives everything each frame from elapsed
 * time scaled by (88.5 / 45) * 1.0084. That scaled time wraps every 2 units to set the hue and the
 * sphere's pulse. It also advances through 24 loaded recipes, one every 2 units, copying each
 * one's colour into the sphere's recipe. The scene finishes once the time passes 48.
 */
using System;
using System.Numerics;
using System.Collections.Generic;
using System.Drawing;

using Lanrono.Drawing;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;
using System.Linq;

namespace Lanrono.DemoTest1.Scenes
{
  public class Scene4 : Scene
  {
    public Recipe MuhRecipe { get; set; }

    INode pipe1, light1, ball1;
    Lanrono.DemoTest1.Shaders.SnazzyTextShader snazzyShader;

    /// <summary>
    /// Colour sources stepped through in order by UpdateScene, which only reads their R, G and B.
    /// </summary>
    List<Recipe> recipes = new List<Recipe>();

    int recipeIndex = 0;

    public override void Initialize()
    {
      this.Background = Color.Black;
      this.Camera.SetFieldOfView(1.5655639f).SetScale(1f);
      Library.Set(LibValue.HSVHue, 0);

      new Chef();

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
      recipes.Add(Chef.Load("636309670867463176"));

      this.MuhRecipe = Chef.Load("636309672143052265");

      // The sphere is built from MuhRecipe, which UpdateScene recolours in place every frame.
      ball1 = ObjectGenerator.DynamicSphere(14, this.MuhRecipe);
      ball1.Position = new Vector3(0, 0, 70);

      this.AddChild(ball1);

      pipe1 = ObjectGenerator.DynamicCylinder(40, 17, Chef.Load("636251797789801872"));
      pipe1.Rotation = new Vector3((float)Math.PI * 0.5f, 0f, (float)Math.PI * 0.5f);

      light1 = new Light(120);
      this.AddChild(light1);
    }

    public override void UpdateScene(TimeSpan elapsed)
    {
      // At 10 seconds this gives 10 * 1.9667 * 1.0084 ≈ 19.83.
      float macroTime = (float)(elapsed.TotalSeconds * (88.5 / 45)) * 1.0084f;
      var bigTime = macroTime;

      // Wraps into [0, 2), so 19.83 becomes 1.83. The unwrapped value is kept in bigTime for
      // stepping through recipes and ending the scene.
      macroTime %= 2f;

      Library.Set(LibValue.HSVHue, macroTime);

      Library.Set(LibValue.Snazz, bigTime);

      // Each recipe lasts 2 units of bigTime and the modulo keeps the index within the list, so
      // 19.83 / 2 = 9.9 selects recipe 9.
      int recipeIndex = (int)((bigTime / 2) % recipes.Count);
      var recipe = recipes.ElementAt(recipeIndex);
      // Fields are copied into the existing MuhRecipe instead of replacing the property, so the
      // object handed to DynamicSphere is the one that changes.
      MuhRecipe.R = recipe.R;
      MuhRecipe.G = recipe.G;
      MuhRecipe.B = recipe.B;

      // With 24 recipes this is bigTime > 48, about 24.2 seconds of elapsed time.
      if (bigTime > recipes.Count * 2)
      {
        Finished = true;
      }

      pipe1.Rotation = new Vector3((float)Math.PI * 0.5f, 0f, (float)Math.PI * 0.5f - bigTime * 0.2f);
      // The camera starts far back and settles toward -75 as time grows; at bigTime 19.83 it sits
      // at -75 - 30 / 19.83 ≈ -76.5.
      this.Camera.SetPosition(0, 0, -75f - (1f / (bigTime / 3f)) * 10f);
      ball1.Position = new Vector3(0, 0, 70f + (1f / (macroTime / 3f)) * 10f);
      // Scale stays 1 until macroTime reaches 0.9, then grows linearly; at 1.83 it is 1 + 0.93 *
      // 10 = 10.3.
      ball1.Scale = 1f + (Math.Max(0.9f, macroTime) - 0.9f) * 10f;

      this.Camera.Update();
    }
  }
}
