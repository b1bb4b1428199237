// Stand-in for UnityEngine's renderers, Sprite, Material and ParticleSystem (engine stub: state only, nothing is drawn).
using System;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public sealed class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// This is a plain field here. In Unity, reading material hands each renderer its own copy
        /// of the shared material, which this stub never makes.
        /// </summary>
        public Material material;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public float widthMultiplier = 1f;
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        public int numCapVertices;

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }

    // Alive for `duration` simulated seconds after it starts; it starts on Awake.
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        double startTime;

        internal override void Awaken()
        {
            startTime = Simulation.now;
        }

        public bool IsAlive() => Simulation.now < startTime + duration - 1e-4;
    }
}
