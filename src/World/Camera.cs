using System.Numerics;

namespace Lanrono.World
{
    /// <summary>
    /// Where a scene is seen from: <see cref="Update"/> turns the position and the target into the
    /// view that the renderer uses until the next update.
    /// </summary>
    public class Camera
    {
        private Vector3 position, target;

        /// <summary>The vertical field of view, in radians.</summary>
        public float FieldOfView { get; private set; }

        /// <summary>Multiplies the projection: above 1 zooms in.</summary>
        public float Scale { get; private set; } = 1;

        public Matrix4x4 View { get; private set; }

        public Camera SetFieldOfView(float fieldOfView)
        {
            FieldOfView = fieldOfView;
            return this;
        }

        public Camera SetScale(float scale)
        {
            Scale = scale;
            return this;
        }

        public void SetPosition(float x, float y, float z)
        {
            position = new Vector3(x, y, z);
        }

        public void SetPosition(Vector3 position)
        {
            this.position = position;
        }

        public void SetTarget(float x, float y, float z)
        {
            target = new Vector3(x, y, z);
        }

        public void Update()
        {
            View = Matrix4x4.CreateLookAt(position, target, Vector3.UnitY);
        }
    }
}
