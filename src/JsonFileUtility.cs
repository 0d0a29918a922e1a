/*
 * Reads JSON text either from a Resources TextAsset or from a file under
 * Application.persistentDataPath, chosen by isResource.
 */
using System.IO;
using UnityEngine;

public class JsonFileUtility
{
    public static string LoadJsonFromFile(string path, bool isResource)
    {
        if (isResource)
            return LoadJsonAsResource(path);
        return LoadJsonAsExternalResource(path);
    }
    public static string LoadJsonAsResource(string path)
    {
        // Resources.Load expects a path without the extension, so .json is stripped.
        string loadPath = path.Replace(".json", string.Empty);
        TextAsset t = Resources.Load<TextAsset>(loadPath);
        return t.text;
    }

    public static string LoadJsonAsExternalResource(string path)
    {
        path = Application.persistentDataPath + "/" + path;
        // Returns null, not an empty string, when the file does not exist.
        if (File.Exists(path) == false)
            return null;
        string str = string.Empty;
        using (StreamReader sr = new StreamReader(path))
        {
            while (sr.EndOfStream == false)
                str += sr.ReadLine();
        }
        return str;
    }
}
