using Lanrono.World;

namespace Lanrono.Nodes.Dynamic
{
    /// <summary>
    /// How a dynamic shape is coloured: a base colour, and bands of <see cref="Stripe"/> units that
    /// move with the library value named by <see cref="Input"/>.
    /// </summary>
    public class Recipe
    {
        public int R { get; set; }

        public int G { get; set; }

        public int B { get; set; }

        public LibValue Input { get; set; }

        public double Stripe { get; set; }
    }
}
