using System.Collections.Generic;
using System.Numerics;

namespace Lanrono.World.Nodes
{
    /// <summary>
    /// A part of the scene graph; its transform is relative to its parent's.
    /// </summary>
    public interface INode
    {
        Vector3 Position { get; set; }

        /// <summary>Radians, applied about X, then Y, then Z.</summary>
        Vector3 Rotation { get; set; }

        float Scale { get; set; }

        IEnumerable<INode> Children { get; }

        void AddChild(INode child);
    }
}
