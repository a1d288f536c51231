using System;
using System.Drawing;
using Lanrono.Drawing;

namespace Lanrono.World.Nodes
{
    /// <summary>
    /// The root of a scene graph, with its camera, background and shader; it plays until it sets
    /// <see cref="Finished"/>.
    /// </summary>
    public abstract class Scene : Node
    {
        public Camera Camera { get; } = new Camera();

        /// <summary>The colour behind everything; its alpha is ignored.</summary>
        public Color Background { get; set; }

        /// <summary>Run on each finished frame, or null.</summary>
        public Shader Shader { get; set; }

        public bool Finished { get; set; }

        public abstract void Initialize();

        public abstract void UpdateScene(TimeSpan elapsed);
    }
}
