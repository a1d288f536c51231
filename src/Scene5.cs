/*
 * Shows a flat slab carrying a swaying light, with three lights orbiting it, and fades in at the
 * start. Between roughly 4.37 and 20 units of time it switches to a text shader and shows a new
 * entry from texts every 2 units. Between 20 and 21 it installs a fade shader. After 12 units the
 * camera target starts swinging sideways, and the scene finishes after 23 units.
 */
using System;
using System.Drawing;
using System.Numerics;

using Lanrono.Drawing;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
  public class Scene5 : Scene
  {
    public Recipe MuhRecipe { get; set; }
    INode road1;
    INode road2;
    INode road3;

    INode lightA;
    INode light1;
    INode light2;
    INode light3;

    Lanrono.DemoTest1.Shaders.SnazzyTextShader snazzyShader;

    public override void Initialize()
    {
      this.Background = Color.Black;
      this.Camera.SetFieldOfView(1.5655639f).SetScale(1f);
      Library.Set(LibValue.HSVHue, 0);

      new Chef();

      this.MuhRecipe = Chef.Load("636309115124469088");

      road1 = ObjectGenerator.DynamicCube(114, 56, 1, this.MuhRecipe);

      lightA = new Light(80);
      road1.AddChild(lightA);
      this.AddChild(road1);

      light1 = new Light(30);
      this.AddChild(light1);
      light2 = new Light(30);
      this.AddChild(light2);
      light3 = new Light(30);
      this.AddChild(light3);

      // Active until UpdateScene swaps in snazzyShader after 4.37.
      this.Shader = new Shaders.FadeInShader(1, 3);

      this.snazzyShader = new Shaders.SnazzyTextShader("", 16,
          Console.WindowWidth, Console.WindowHeight, 1f);
    }

    /// <summary>
    /// Indexed by floor(bigTime / 2), so entry 3 shows for bigTime 6–8 and entry 9 for 18–20.
    /// </summary>
    string[] texts = new string[]
    {
      " ",
      " ",
      " ",
      "code:",
      "qorvin",
      "audio:",
      "MOLTEN",
      "MOLTEN",
      "MOLTEN",
      " "
    };

    public override void UpdateScene(TimeSpan elapsed)
    {
      var crazyness = 59 / 60f;
      // Shifted by 0.2 so that the first 0.2 seconds give negative time; at 10 seconds this is
      // 9.633.
      float macroTime = ((float)elapsed.TotalSeconds) * crazyness - 0.2f;
      var bigTime = macroTime;

      // Clamping at 0 keeps the fractional power defined while time is negative, so the hue starts
      // at 0.35 and rises faster than linearly.
      Library.Set(LibValue.HSVHue, (Math.Pow(Math.Max(macroTime, 0) * 0.3f, 1.35f) + 0.35f));

      lightA.Position = new Vector3(0, 0, (float)Math.Sin(macroTime) * 30);

      var a1 = macroTime;
      // The 0.8 delay becomes 1.6 radians after doubling, spacing the three lights along the same
      // 50-by-30 ellipse.
      var a2 = macroTime - 0.8f;
      var a3 = macroTime - 1.6f;
      light1.Position = new Vector3((float)Math.Sin(a1 * 2) * 50, (float)Math.Cos(a1 * 2) * 30, 0);
      light2.Position = new Vector3((float)Math.Sin(a2 * 2) * 50, (float)Math.Cos(a2 * 2) * 30, 0);
      light3.Position = new Vector3((float)Math.Sin(a3 * 2) * 50, (float)Math.Cos(a3 * 2) * 30, 0);

      if (bigTime < 12)
      {
        this.Camera.SetPosition(0, 0, -210f);
        this.Camera.SetTarget(3, 0, 0f);
      }
      else
      {
        // Grows as the fourth power of the time since 12, so the swing starts slowly; at 13,
        // tan(0.0256) moves the target to about 3.26. At 14 it is 3 + 0.434 * 10 ≈ 7.3, and at 15,
        // tan(2.07) ≈ -1.81 flips it to about -15.1.
        var x = (float)Math.Tan(Math.Pow((bigTime - 12) * 0.4f, 4));
        this.Camera.SetTarget((x) * 10 + 3, 0, 0f);
      }

      if (bigTime > 4.37f && bigTime < 20)
      {
        // Swaps the shader only once, so the single snazzyShader instance keeps its state across
        // frames.
        if (!(this.Shader is Lanrono.DemoTest1.Shaders.SnazzyTextShader))
        {
          this.Shader = this.snazzyShader;
        }

        var index = (int)Math.Floor(bigTime / 2);

        if (index >= 0)
        {
          var text = texts[index % texts.Length];

          // Assigns the text only when it differs, so the shader receives a new value once per
          // 2-unit step.
          if (this.snazzyShader.Text != text)
            this.snazzyShader.Text = text;
        }

      }
      else if (bigTime > 20 && bigTime < 21)
      {
        this.Shader = new Shaders.FadeInShader(23 * crazyness, 22 * crazyness);

      }

      if (bigTime > 23)
      {
        Finished = true;
      }

      // Field of view oscillates between about 1.157 and 1.443.
      this.Camera.SetFieldOfView((float)Math.Sin(macroTime) / 7 + 1.3f);
      this.Camera.Update();
    }
  }
}
