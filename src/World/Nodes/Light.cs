namespace Lanrono.World.Nodes
{
    /// <summary>
    /// A point light that brightens what lies within its range, the more the nearer.
    /// </summary>
    public class Light : Node
    {
        public Light(float range)
        {
            Range = range;
        }

        public float Range { get; }
    }
}
