/*
 * A small orbit demo. Initialize hangs a tall cube in the scene and puts five spheres under it,
 * one of them carrying a light, and adds a voxel model at the origin. Each update then does three
 * things. It circles the camera around the origin at a fixed height. It swings four spheres around
 * the cube on staggered phases. It tilts the cube with the last phase value.
 */
using System;
using System.Drawing;
using System.Numerics;
using Lanrono.Drawing;
using Lanrono.Maths.Geometry;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
    public class Scene2 : Scene
    {
        private INode floor1, pillar1;
        private INode sphere1, sphere2, sphere3, sphere4, sphere5;
        private INode map1;

        public override void Initialize()
        {
            Background = Color.Black;
            Camera.SetFieldOfView(1.36136f).SetScale(1);

            Library.Set(LibValue._2, 0d);
            pillar1 = ObjectGenerator.Cube(3, 40, 3, Color.DarkGray);
            pillar1.Position = new Vector3(-50f, 0f, 0f);
            AddChild(pillar1);

            sphere1 = ObjectGenerator.Sphere(6);
            // The spheres are added to the pillar rather than to the scene. Their positions set in
            // UpdateScene are therefore given under the pillar node.
            pillar1.AddChild(sphere1);

            sphere2 = ObjectGenerator.Sphere(4);
            pillar1.AddChild(sphere2);

            sphere3 = ObjectGenerator.Sphere(2);
            pillar1.AddChild(sphere3);

            sphere4 = ObjectGenerator.Sphere(1);
            pillar1.AddChild(sphere4);

            sphere5 = ObjectGenerator.Sphere(10);
            pillar1.AddChild(sphere5);
            // Only sphere5 gets a fixed offset, 40 units down the pillar. The light is attached to
            // it, so the light sits with that sphere.
            sphere5.Position = new Vector3(0f, -40f, 0f);

            Light lightComponent1 = new Light(100f);
            sphere5.AddChild(lightComponent1);

            map1 = VoxelImporter.LoadModel("birdie");
            map1.Position = new Vector3(0f, 0f, 0f);
            AddChild(map1);
        }
        public override void UpdateScene(TimeSpan elapsed)
        {
            float time = (float)elapsed.TotalSeconds * 3f;
            Library.Set(LibValue._2, elapsed.TotalSeconds);

            float cameraTargetY = 100f;
            // The camera orbits at radius 350 and height 100 with angle 1.5 × seconds. One lap
            // takes about 4.2 seconds (2π / 1.5).
            Vector3 cameraPos = new Vector3((float)Math.Sin(time * 0.5) * 350, cameraTargetY, (float)Math.Cos(time * 0.5) * 350);
            Camera.SetPosition(cameraPos.X, cameraPos.Y, cameraPos.Z);

            // Each later sphere lags the previous one by a fixed time offset. This makes the four
            // spheres trail one another around the same circle.
            float time2 = time;
            float time3 = time - 0.4f;
            float time4 = time - 0.7f;
            float time5 = time - 0.9f;

            // Each sphere circles at radius 20 in the x–z plane at 9 radians per real second (time
            // is already 3 × seconds, times 3 again).
            sphere1.Position = new Vector3((float)Math.Sin(time2 * 3) * 20f, 0f, (float)Math.Cos(time2 * 3) * 20f);
            sphere2.Position = new Vector3((float)Math.Sin(time3 * 3) * 20f, 0f, (float)Math.Cos(time3 * 3) * 20f);
            sphere3.Position = new Vector3((float)Math.Sin(time4 * 3) * 20f, 0f, (float)Math.Cos(time4 * 3) * 20f);
            sphere4.Position = new Vector3((float)Math.Sin(time5 * 3) * 20f, 0f, (float)Math.Cos(time5 * 3) * 20f);

            // The pillar's x tilt uses the most delayed sphere's time and keeps growing. The fixed
            // -0.7 z tilt leans it to one side.
            pillar1.Rotation = new Vector3(time5, 0f, -0.7f);
            Camera.SetTarget(0, cameraTargetY, 0f);

            Camera.Update();
        }
    }
}
