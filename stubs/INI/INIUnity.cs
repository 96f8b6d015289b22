// Stand-in for the INI config reader (INI.INIUnity): typed values by key and section, with defaults.
using System.Globalization;
using IniParser.Model;
using UnityEngine;

namespace INI
{
    /// <summary>
    /// Numbers are read in the invariant culture. A vector is written "x, y" or "x, y, z" (brackets
    /// allowed). A bool is true/false or 1/0. A key that is missing or does not parse gives the default.
    /// </summary>
    public class INIUnity
    {
        private readonly IniData data;

        internal INIUnity(IniData data)
        {
            this.data = data;
        }

        private string Raw(string key, string section)
        {
            if (section == null || !data.Sections.ContainsSection(section))
                return null;
            string value = data[section][key];
            return value == null ? null : value.Trim();
        }

        public string GetString(string key, string section, string defaultValue = "")
        {
            return Raw(key, section) ?? defaultValue;
        }

        public float GetFloat(string key, string section, float defaultValue = 0f)
        {
            float result;
            return float.TryParse(Raw(key, section), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public int GetInt(string key, string section, int defaultValue = 0)
        {
            int result;
            return int.TryParse(Raw(key, section), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public bool GetBool(string key, string section, bool defaultValue = false)
        {
            string value = Raw(key, section);
            if (value == null)
                return defaultValue;
            if (value == "1" || value.ToLowerInvariant() == "true")
                return true;
            if (value == "0" || value.ToLowerInvariant() == "false")
                return false;
            return defaultValue;
        }

        public Vector2 GetVector2(string key, string section, Vector2 defaultValue = default(Vector2))
        {
            float[] v = Numbers(Raw(key, section), 2);
            return v == null ? defaultValue : new Vector2(v[0], v[1]);
        }

        public Vector3 GetVector3(string key, string section, Vector3 defaultValue = default(Vector3))
        {
            float[] v = Numbers(Raw(key, section), 3);
            return v == null ? defaultValue : new Vector3(v[0], v[1], v[2]);
        }

        private static float[] Numbers(string value, int count)
        {
            if (value == null)
                return null;
            string[] parts = value.Trim('(', ')', ' ').Split(',');
            if (parts.Length != count)
                return null;
            float[] result = new float[count];
            for (int i = 0; i < count; i++)
            {
                if (!float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out result[i]))
                    return null;
            }
            return result;
        }
    }
}
