using System;
using System.Collections.Generic;
using System.Linq;
using Lanrono.DemoTest1.Scenes;
using Lanrono.Drawing;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1
{
    /// <summary>
    /// The start: plays the scenes named on the command line in order, or the whole demo when none
    /// is named, in a frame the size of the console window.
    /// </summary>
    public static class Program
    {
        private static readonly Dictionary<string, Func<Scene>> scenes = new Dictionary<string, Func<Scene>>
        {
            ["Scene2"] = () => new Scene2(),
            ["Scene3"] = () => new Scene3(),
            ["Scene3Old"] = () => new Scene3Old(),
            ["Scene4"] = () => new Scene4(),
            ["Scene4r2"] = () => new Scene4r2(),
            ["Scene5"] = () => new Scene5(),
            ["Scene6"] = () => new Scene6(),
            ["Scene7"] = () => new Scene7(),
            ["Scene8"] = () => new Scene8(),
            ["Scene9"] = () => new Scene9(),
            ["Scene10"] = () => new Scene10(),
        };

        // The newest version of each scene; Scene2 never finishes, so it plays only when named.
        private static readonly string[] demo = { "Scene3", "Scene4r2", "Scene5", "Scene6", "Scene7", "Scene8", "Scene9", "Scene10" };

        public static void Main(string[] args)
        {
            string[] names = args.Length > 0 ? args : demo;
            string unknown = names.FirstOrDefault(name => !scenes.ContainsKey(name));
            if (unknown != null)
            {
                Console.WriteLine($"Unknown scene {unknown}; the scenes are: {string.Join(" ", scenes.Keys)}");
                return;
            }
            Renderer renderer = new Renderer(Console.WindowWidth, Console.WindowHeight);
            foreach (string name in names)
            {
                renderer.Play(scenes[name]());
            }
        }
    }
}
