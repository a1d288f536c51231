/*
 * Tests the engine with xUnit, driving scenes through the same Initialize, UpdateScene and Render
 * steps the play loop uses, on a 160 by 60 frame, and checking colours, text and end times. Other
 * tests call the renderer, shaders, recipes, voxel loading and colour helpers directly. Show
 * initializes a scene and renders one moment, Frame renders a later moment of that scene, Shows
 * looks for a recipe's hue, and AssertEndsBetween brackets when Finished turns true.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using Lanrono.DemoTest1.Scenes;
using Lanrono.DemoTest1.Shaders;
using Lanrono.Drawing;
using Lanrono.Maths;
using Lanrono.Maths.Geometry;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;
using Xunit;

namespace Lanrono.DemoTest1.Tests
{
    /// <summary>
    /// Plays the scenes through the renderer as the program does, and checks the engine's rules.
    /// </summary>
    public class DemoTests
    {
        /// <summary>
        /// Rendered colours come from FromArgb, and Color equality also compares known-colour
        /// identity, so Color.Black would not equal them; text shaders write Color.White itself.
        /// </summary>
        private static readonly Color black = Color.FromArgb(0, 0, 0), white = Color.White;

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test.
        /// </summary>
        public DemoTests()
        {
            // The library is shared by all scenes; only Scene4 and Scene5 set the hue shift.
            Library.Set(LibValue.HSVHue, 0);
        }

        private static Color[,] Show(Scene scene, double seconds)
        {
            scene.Initialize();
            return Frame(scene, seconds);
        }

        /// <summary>
        /// The same time goes to the update and to the shader, as in the play loop.
        /// </summary>
        private static Color[,] Frame(Scene scene, double seconds)
        {
            scene.UpdateScene(TimeSpan.FromSeconds(seconds));
            return new Renderer(160, 60).Render(scene, TimeSpan.FromSeconds(seconds));
        }

        /// <summary>Whether a clearly coloured cell has the hue of the recipe's colour.</summary>
        private static bool Shows(Color[,] frame, string recipeId)
        {
            Recipe recipe = Chef.Load(recipeId);
            float hue = Color.FromArgb(recipe.R, recipe.G, recipe.B).GetHue();
            // Only saturated, not-too-dark cells count, since the hue of a grey or black cell
            // means nothing. The difference is wrapped into -180 to 180: hues 2 and 358 give (184
            // % 360) - 180 = 4, within 8.
            return frame.Cast<Color>().Any(c => c.GetSaturation() > 0.3 && c.GetBrightness() > 0.1 && Math.Abs((c.GetHue() - hue + 540) % 360 - 180) < 8);
        }

        private static void AssertEndsBetween(Scene scene, double running, double finished)
        {
            // Finished must still be false just before the expected end and true just after it.
            scene.UpdateScene(TimeSpan.FromSeconds(running));
            Assert.False(scene.Finished);
            scene.UpdateScene(TimeSpan.FromSeconds(finished));
            Assert.True(scene.Finished);
        }

        [Fact]
        public void StartPlaysANamedSceneUntilItFinishesAndListsTheScenesForAnUnknownName()
        {
            Stopwatch clock = Stopwatch.StartNew();
            // Main plays Scene9 in real time through the console, so the length of the run is
            // bounded.
            Program.Main(new[] { "Scene9" });
            Assert.InRange(clock.Elapsed.TotalSeconds, 0.8, 10);

            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            // Main checks every name before playing any, so nothing plays and the scene list is
            // printed instead.
            Program.Main(new[] { "Scene9", "Scene11" });
            Console.SetOut(console);
            Assert.Contains("Scene11", output.ToString());
            Assert.Contains("Scene4r2", output.ToString());
        }

        /// <summary>
        /// A scene that does nothing by itself, so a test can place the nodes and the camera by
        /// hand.
        /// </summary>
        private class Stage : Scene
        {
            public override void Initialize()
            {
            }

            public override void UpdateScene(TimeSpan elapsed)
            {
            }
        }

        [Fact]
        public void RendererPutsPointsThroughTheCameraNearestFirstLitByDistance()
        {
            Stage stage = new Stage { Background = Color.Blue };
            stage.Camera.SetFieldOfView(MathF.PI / 2);
            stage.Camera.SetPosition(0, 0, -10);
            // View is only computed by Update, and the target defaults to the origin, so the
            // camera looks along +Z.
            stage.Camera.Update();
            stage.AddChild(new Shape(new[] { Vector3.Zero }, Color.Lime));
            stage.AddChild(new Shape(new[] { new Vector3(0, 0, 5) }, Color.Red));
            stage.AddChild(new Shape(new[] { new Vector3(2, 3, 0) }, Color.White));
            stage.AddChild(new Shape(new[] { new Vector3(0, 3, -20) }, Color.White));
            stage.AddChild(new Light(10) { Position = new Vector3(0, -5, 0) });

            Color[,] frame = new Renderer(40, 20).Render(stage, TimeSpan.Zero);

            // Ten units away a unit spans one row and two columns; the camera looks along +Z, so +X
            // is on the left. The light lifts the near point to 0.8 and the farther one to 0.475.
            Assert.Equal(Color.FromArgb(0, 204, 0), frame[20, 10]);
            // The white point is √68 ≈ 8.25 from the light, and 0.475 · 255 truncates to 121.
            Assert.Equal(Color.FromArgb(121, 121, 121), frame[16, 7]);
            Assert.Equal(Color.FromArgb(0, 0, 255), frame[20, 13]);
            // Two cells each for the near and white points: the red point shares the near point's
            // cells but is farther, and the point at z = -20 is behind the camera.
            Assert.Equal(4, frame.Cast<Color>().Count(c => c.B != 255));
        }

        [Fact]
        public void DynamicShapeFollowsItsRecipeTheHueShiftAndItsInputValue()
        {
            Recipe recipe = new Recipe { R = 255, Input = LibValue._100, Stripe = 2 };
            Shape shape = ObjectGenerator.DynamicCube(1, 1, 1, recipe);
            Library.Set(LibValue._100, 0);
            shape.Paint();
            // Point 0 of a one-unit cube is (-0.5, -0.5, -0.5), so its stripe angle is -0.75; an
            // input of 0.5 adds π/2, moving the dim factor from about 0.33 to 0.89.
            Color still = shape.Colors[0];
            Library.Set(LibValue._100, 0.5);
            shape.Paint();
            Assert.NotEqual(still, shape.Colors[0]);

            recipe.R = 0;
            recipe.G = 255;
            shape.Paint();
            // Dimming scales all parts alike, so the hue stays the recipe's pure green at 120.
            Assert.Equal(120, shape.Colors[0].GetHue(), 0.5);

            Library.Set(LibValue.HSVHue, 0.5);
            shape.Paint();
            // A half-turn shift moves 120 to 300.
            Assert.Equal(300, shape.Colors[0].GetHue(), 0.5);
        }

        [Fact]
        public void ChefNamesTheIdOfAMissingRecipe()
        {
            // A missing recipe file surfaces as FileNotFoundException, whose message holds the
            // path built from the id.
            Assert.Contains("636000000000000000.json", Assert.Throws<FileNotFoundException>(() => Chef.Load("636000000000000000")).Message);
        }

        [Fact]
        public void Scene3OldShowsItsFloorInItsRecipeColourAndEndsAt15Seconds()
        {
            Scene3Old scene = new Scene3Old();
            Assert.True(Shows(Show(scene, 8), "636251797789801872"));
            AssertEndsBetween(scene, 14.9, 15.1);
        }

        [Fact]
        public void Scene4GivesItsBallTheNextRecipeColourEveryTwoBeatsAndEndsAfterOnePass()
        {
            // 1.5127 s and 2.5212 s are beats 3 and 5, where the hue shift is one whole turn.
            Scene4 scene = new Scene4();
            Assert.True(Shows(Show(scene, 1.5127), "636309199889793364"));
            // Frame continues the scene that Show initialized, so its state carries over.
            Assert.True(Shows(Frame(scene, 2.5212), "636309199932665614"));
            AssertEndsBetween(scene, 24.1, 24.3);
        }

        [Fact]
        public void Scene4r2ShowsBallAndPipeInTheRecipeOfTheBeatAndEndsAfterOnePass()
        {
            // 1.641 s is beat 3.5, in the second recipe's slot.
            Scene4r2 scene = new Scene4r2();
            Assert.True(Shows(Show(scene, 1.641), "636309199889793364"));
            AssertEndsBetween(scene, 23, 23.2);
        }

        [Fact]
        public void Scene7ShowsWhiteGreetingsOverItsPipeAndEnds()
        {
            Scene7 scene = new Scene7();
            Color[,] frame = Show(scene, 8);
            Assert.True(Shows(frame, "636251797789801872"));
            Assert.Contains(white, frame.Cast<Color>());
            AssertEndsBetween(scene, 21.2, 21.3);
        }

        [Fact]
        public void Scene3ShowsWhiteGreetingsOverTheCoreAndItsSpheresAndEnds()
        {
            Scene3 scene = new Scene3();
            Color[,] frame = Show(scene, 12);
            Assert.True(Shows(frame, "636250274824879381"));
            Assert.True(Shows(frame, "636303933206706375"));
            Assert.Contains(white, frame.Cast<Color>());
            AssertEndsBetween(scene, 40.3, 40.5);
        }

        [Fact]
        public void Scene5FadesInShowsItsCreditsInChangingColoursThenFadesOutAndEnds()
        {
            Scene5 scene = new Scene5();
            // At half a second every cell is still pure black.
            Assert.All(Show(scene, 0.5).Cast<Color>(), c => Assert.Equal(black, c));
            // In the first 0.2 s the scene's time is still negative; the hue shift must stay a number.
            scene.UpdateScene(TimeSpan.FromSeconds(0.1));
            Assert.Equal(0.35, Library.Get(LibValue.HSVHue), 5);
            Color[,] frame = Frame(scene, 8);
            Assert.Equal("code:", ((SnazzyTextShader)scene.Shader).Text);
            // ShiftHue from red keeps saturation 1 and brightness 0.5, so several such colours
            // mean letters in different hues.
            Assert.True(frame.Cast<Color>().Where(c => c.GetSaturation() == 1 && c.GetBrightness() == 0.5).Distinct().Count() >= 3);
            scene.UpdateScene(TimeSpan.FromSeconds(21));
            // By 23 seconds the frame is fully black again.
            Assert.All(Frame(scene, 23).Cast<Color>(), c => Assert.Equal(black, c));
            AssertEndsBetween(scene, 23.5, 23.7);
        }

        [Fact]
        public void Scene6ShowsItsCreditLinesAndEnds()
        {
            Scene6 scene = new Scene6();
            Color[,] frame = Show(scene, 7.5);
            Assert.Equal("RensaTix", ((SnazzyTextShader)scene.Shader).Text);
            Assert.Contains(frame.Cast<Color>(), c => c.GetSaturation() == 1);
            AssertEndsBetween(scene, 32.9, 33.1);
        }

        [Fact]
        public void Scene10ShowsWhiteTextOnBlackAndEndsAfterAboutOneAndAHalfSeconds()
        {
            Scene10 scene = new Scene10();
            Color[,] frame = Show(scene, 1);
            Assert.Contains(white, frame.Cast<Color>());
            // Every cell is pure white or pure black, so no shading or fade shows.
            Assert.All(frame.Cast<Color>(), c => Assert.True(c == white || c == black));
            AssertEndsBetween(scene, 1.5, 1.53);
        }

        [Fact]
        public void FadeInShaderFadesInAndOut()
        {
            Color[,] frame = { { white } };
            new FadeInShader(1, 3).Apply(frame, TimeSpan.FromSeconds(1.5));
            // The factor is (1.5 - 1) / (3 - 1) = 0.25, and 255 · 0.25 = 63.75 truncates to 63.
            Assert.Equal(Color.FromArgb(63, 63, 63), frame[0, 0]);
            frame[0, 0] = white;
            new FadeInShader(3, 1).Apply(frame, TimeSpan.FromSeconds(1.5));
            // Reversed, (1.5 - 3) / (1 - 3) = 0.75 gives 191.
            Assert.Equal(Color.FromArgb(191, 191, 191), frame[0, 0]);
        }

        [Fact]
        public void BrutalTextShaderMovesItsTextByXPos()
        {
            // Frame and canvas are both 20 by 7, and size 7 with ratio 1 makes a font pixel one
            // cell, so the one-letter text's left edge is (20 - 5) / 2 = 7.5.
            BrutalTextShader shader = new BrutalTextShader("i", 7, 20, 7, 1);
            Color[,] frame = new Color[20, 7];
            shader.Apply(frame, TimeSpan.Zero);
            // The letter I, five columns wide, starts at column 7 and has its stem at column 9.
            Assert.Equal(white, frame[9, 3]);
            Assert.Equal(Color.Empty, frame[10, 3]);
            frame = new Color[20, 7];
            shader.XPos = 3;
            shader.Apply(frame, TimeSpan.Zero);
            // XPos 3 moves the left edge to 10.5, so the stem moves to 12.
            Assert.Equal(white, frame[12, 3]);
            Assert.Equal(Color.Empty, frame[9, 3]);
        }

        [Fact]
        public void BlurShaderAveragesEachCellWithItsFourNeighbours()
        {
            Color[,] frame = new Color[3, 3];
            for (int i = 0; i < 9; i++)
            {
                frame[i % 3, i / 3] = i == 4 ? white : black;
            }
            new BlurShader().Apply(frame, TimeSpan.Zero);
            // The centre averages itself with four black cells: 255 / 5 = 51.
            Assert.Equal(Color.FromArgb(51, 51, 51), frame[1, 1]);
            // An edge cell's missing neighbour is replaced by itself, which is black, so the white
            // centre still adds 51.
            Assert.Equal(Color.FromArgb(51, 51, 51), frame[0, 1]);
            Assert.Equal(black, frame[0, 0]);
        }

        [Fact]
        public void Scene2SwingsItsGreyPillarAndWhiteSpheresLitFromBelow()
        {
            Color[] cells = Show(new Scene2(), 1).Cast<Color>().ToArray();
            Assert.All(cells, c => Assert.True(c.R == c.G && c.G == c.B));
            // White dimmed by the 0.3 ambient alone gives (int)76.5 = 76, so brighter cells show
            // light reaching them.
            Assert.Contains(cells, c => c.R > 76);
        }

        [Fact]
        public void Scene8PulsesItsBackgroundOnTheBeatLightsItsModelAndEnds()
        {
            // 0.8587 s is just after a beat, 1.3386 s halfway to the next.
            Scene8 scene = new Scene8();
            Assert.True(Show(scene, 0.8587)[0, 0].R > 50);
            Color[,] frame = Frame(scene, 1.3386);
            // Halfway to the next beat the background is 10, 10, 10.
            Assert.Equal(Color.FromArgb(10, 10, 10), frame[0, 0]);
            Assert.Contains(frame.Cast<Color>(), c => c.R > 76);
            AssertEndsBetween(scene, 7.8, 8);
        }

        [Fact]
        public void VoxelImporterReadsEachVoxelWithItsColour()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Models", "several.txt");
            // The Models folder beside the test binary must exist, or writing fails.
            File.WriteAllText(path, "1 2 3 255 0 0\n-4 5 6 0 0 255\n");
            Shape model = VoxelImporter.LoadModel("several");
            // Deleted before asserting, so a failed assertion leaves no file behind.
            File.Delete(path);
            Assert.Equal(new[] { new Vector3(1, 2, 3), new Vector3(-4, 5, 6) }, model.Points);
            Assert.Equal(new[] { Color.FromArgb(255, 0, 0), Color.FromArgb(0, 0, 255) }, model.Colors);
        }

        [Fact]
        public void SafeFromArgbClampsEachPart()
        {
            Assert.Equal(Color.FromArgb(0, 255, 0, 128), ColorMapper.SafeFromArgb(0, 300, -5, 128));
        }
    }
}
