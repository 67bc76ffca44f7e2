// Stand-in for the Unity engine: the built-in components the game's scripts use. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class TerrainData
    {
        public Vector3 size;
    }

    // Flat ground at the terrain's height, spreading terrainData.size from its position.
    public class Terrain : Component
    {
        public TerrainData terrainData = new TerrainData();

        public float SampleHeight(Vector3 worldPosition) => transform.position.y;
    }

    // A box of this size around the object's position.
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Contains(Vector3 point)
        {
            Vector3 d = point - transform.position;
            return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2 && Math.Abs(d.z) <= size.z / 2;
        }
    }

    // A blank placeholder: a name and no samples.
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        // There is no audio device: playing leaves the clip as the one last played.
        public void Play()
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }
}
