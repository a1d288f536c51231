/*
 * Implements INode with settable position and rotation, a scale starting at 1, and children kept
 * in the order added, which is the order Collect visits them.
 */
using System.Collections.Generic;
using System.Numerics;

namespace Lanrono.World.Nodes
{
    /// <summary>
    /// A plain node that groups its children.
    /// </summary>
    public class Node : INode
    {
        private readonly List<INode> children = new List<INode>();

        public Vector3 Position { get; set; }

        public Vector3 Rotation { get; set; }

        public float Scale { get; set; } = 1;

        public IEnumerable<INode> Children => children;

        public void AddChild(INode child)
        {
            children.Add(child);
        }
    }
}
