// Stand-in for the UnityEngine engine API (Material, Shader): keeps its shader, colour, textures and numbers, draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        internal Shader() { }

        // Any shader name gives one shared placeholder of that name.
        public static Shader Find(string name)
        {
            Shader s;
            if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal Material() { name = "Material"; values["_Color"] = Color.white; }

        public Material(Shader shader) : this() { this.shader = shader; }

        internal Material Instance()
        {
            Material m = new Material { shader = shader, name = name + " (Instance)" };
            foreach (var kv in values) m.values[kv.Key] = kv.Value;
            return m;
        }

        // A property counts as present once it has a value; _Color always has one.
        public bool HasProperty(string propertyName) { return values.ContainsKey(propertyName); }

        public Color color { get { return (Color)values["_Color"]; } set { values["_Color"] = value; } }

        public void SetFloat(string propertyName, float f) { values[propertyName] = f; }
        public float GetFloat(string propertyName) { object v; return values.TryGetValue(propertyName, out v) && v is float ? (float)v : 0f; }

        public void SetTexture(string propertyName, Texture t) { values[propertyName] = t; }

        public void SetTextureOffset(string propertyName, Vector2 offset) { values[propertyName + "_Offset"] = offset; }
    }
}
