// Stand-in for the Easy Save 2 API (ES2): values kept by tag in small JSON files under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

/// <summary>
/// A path is "file" or "file?tag=name". A relative file lies under Application.persistentDataPath.
/// Each file is one JSON object, tag to value; a value saved without a tag is kept under the
/// empty tag and replaces the whole file. Arrays, lists and 2-D arrays (as rows) are JSON arrays,
/// structs such as Color are objects of their fields.
/// </summary>
public static class ES2
{
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions
    {
        IncludeFields = true,
        IgnoreReadOnlyProperties = true,
        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        WriteIndented = true,
    };

    public static void Save<T>(T param, string identifier)
    {
        Put(identifier, ToNode(param, typeof(T)));
    }

    public static void Save<T>(T[] param, string identifier)
    {
        Put(identifier, ToNode(param, typeof(T[])));
    }

    /// <summary>Writes the text as it is, as the whole file.</summary>
    public static void SaveRaw(string text, string identifier)
    {
        string file = FilePath(identifier);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
    }

    public static T Load<T>(string identifier)
    {
        return Get(identifier).Deserialize<T>(options);
    }

    public static T[] LoadArray<T>(string identifier)
    {
        return Get(identifier).Deserialize<T[]>(options);
    }

    public static List<T> LoadList<T>(string identifier)
    {
        return Get(identifier).Deserialize<List<T>>(options);
    }

    public static T[,] Load2DArray<T>(string identifier)
    {
        T[][] rows = Get(identifier).Deserialize<T[][]>(options);
        int width = rows.Length == 0 ? 0 : rows[0].Length;
        T[,] result = new T[rows.Length, width];
        for (int i = 0; i < rows.Length; i++)
            for (int j = 0; j < width; j++)
                result[i, j] = rows[i][j];
        return result;
    }

    /// <summary>With a tag: the file holds that tag. Without: the file (or folder) exists.</summary>
    public static bool Exists(string identifier)
    {
        string file = FilePath(identifier);
        string tag = Tag(identifier);
        if (tag == null)
            return File.Exists(file) || Directory.Exists(file);
        JsonObject data = Read(file);
        return data != null && data.ContainsKey(tag);
    }

    /// <summary>With a tag: that tag only. A path ending in '/': the folder and all in it. Else the file.</summary>
    public static void Delete(string identifier)
    {
        string file = FilePath(identifier);
        string tag = Tag(identifier);
        if (tag != null)
        {
            JsonObject data = Read(file);
            if (data != null && data.Remove(tag))
                Write(file, data);
        }
        else if (identifier.EndsWith("/"))
        {
            if (Directory.Exists(file))
                Directory.Delete(file, true);
        }
        else if (File.Exists(file))
        {
            File.Delete(file);
        }
    }

    private static JsonNode ToNode(object value, Type type)
    {
        if (value is Array array && array.Rank == 2)
        {
            Type element = type.GetElementType();
            JsonArray rows = new JsonArray();
            for (int i = 0; i < array.GetLength(0); i++)
            {
                JsonArray row = new JsonArray();
                for (int j = 0; j < array.GetLength(1); j++)
                    row.Add(JsonSerializer.SerializeToNode(array.GetValue(i, j), element, options));
                rows.Add(row);
            }
            return rows;
        }
        return JsonSerializer.SerializeToNode(value, type, options);
    }

    private static void Put(string identifier, JsonNode value)
    {
        string file = FilePath(identifier);
        string tag = Tag(identifier);
        JsonObject data = tag == null ? null : Read(file);
        if (data == null)
            data = new JsonObject();
        data[tag ?? ""] = value;
        Write(file, data);
    }

    private static JsonNode Get(string identifier)
    {
        string file = FilePath(identifier);
        string tag = Tag(identifier) ?? "";
        JsonObject data = Read(file);
        if (data == null)
            throw new FileNotFoundException("ES2: no file for " + identifier, file);
        JsonNode value;
        if (!data.TryGetPropertyValue(tag, out value))
            throw new KeyNotFoundException("ES2: no tag '" + tag + "' in " + file);
        return value;
    }

    private static JsonObject Read(string file)
    {
        if (!File.Exists(file))
            return null;
        return JsonNode.Parse(File.ReadAllText(file)) as JsonObject;
    }

    private static void Write(string file, JsonObject data)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, data.ToJsonString(options));
    }

    private static string FilePath(string identifier)
    {
        int q = identifier.IndexOf('?');
        string file = q < 0 ? identifier : identifier.Substring(0, q);
        if (Path.IsPathRooted(file))
            return file;
        return Path.Combine(UnityEngine.Application.persistentDataPath, file);
    }

    private static string Tag(string identifier)
    {
        int q = identifier.IndexOf('?');
        if (q < 0)
            return null;
        foreach (string part in identifier.Substring(q + 1).Split('&'))
        {
            if (part.StartsWith("tag="))
                return part.Substring(4);
        }
        return null;
    }
}
