// Replacement for Easy Save 2: only the calls the game makes. Values are kept as JSON in one file
// per ES2Settings under Application.persistentDataPath, so they survive a restart.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public class ES2Settings
{
    public string fileName = "default.json";
}

public static class ES2
{
    static string PathOf(ES2Settings settings)
    {
        return Path.Combine(Application.persistentDataPath, (settings ?? new ES2Settings()).fileName);
    }

    static JsonObject Read(ES2Settings settings)
    {
        string path = PathOf(settings);
        return File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : new JsonObject();
    }

    public static void Save<T>(T data, string tag, ES2Settings settings = null)
    {
        JsonObject saved = Read(settings);
        saved[tag] = JsonSerializer.SerializeToNode(data);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(PathOf(settings), saved.ToJsonString());
    }

    public static void Save<TKey, TValue>(Dictionary<TKey, TValue> data, string tag, ES2Settings settings = null)
    {
        Save<Dictionary<TKey, TValue>>(data, tag, settings);
    }

    public static bool Exists(string tag, ES2Settings settings = null)
    {
        return Read(settings).ContainsKey(tag);
    }

    public static T Load<T>(string tag, ES2Settings settings = null)
    {
        return Read(settings)[tag].Deserialize<T>();
    }

    public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string tag, ES2Settings settings = null)
    {
        return Load<Dictionary<TKey, TValue>>(tag, settings);
    }
}
