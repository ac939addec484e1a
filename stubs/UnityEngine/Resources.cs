// Stand-in for the Unity engine: Resources (text assets, text prefabs, audio placeholders) and asset bundles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// Holds only a name here; unlike Unity's AudioClip it carries no sound data.
    /// </summary>
    public class AudioClip : Object { }

    public class AssetBundle : Object
    {
        // No bundles ship with the game.
        public static AssetBundle LoadFromFile(string path) { return null; }
        /// <summary>
        /// Always null in this stub, where Unity's LoadAsset returns the named asset of the bundle.
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object { return null; }
        /// <summary>
        /// Does nothing here; Unity unloads the bundle and, given true, the objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> cache = new Dictionary<(Type, string), Object>();

        /// <summary>
        /// Unlike Unity's Resources.Load, which reads assets built into the player, this reads
        /// loose files under a Resources folder beside the program: path.prefab.txt for GameObjects
        /// and components, then path.json or path.txt for text assets, then any file of that name
        /// for audio clips.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var type = typeof(T);
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var name = Path.GetFileName(path);
            bool component = typeof(Component).IsAssignableFrom(type);
            if (component || type.IsAssignableFrom(typeof(GameObject)))
            {
                var go = Get(file + ".prefab.txt", f => TextPrefab.Load(f, name));
                if (go != null) return component ? go.GetComponent(type) as T : go as T;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                TextAsset t = Get(file + ".json", f => new TextAsset { name = name, text = File.ReadAllText(f) })
                    ?? Get(file + ".txt", f => new TextAsset { name = name, text = File.ReadAllText(f) });
                if (t != null) return t as T;
            }
            var dir = Path.GetDirectoryName(file);
            if (type.IsAssignableFrom(typeof(AudioClip)) && Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir, name + ".*"))
                    if (Path.GetFileNameWithoutExtension(f) == name) return Get(f, x => new AudioClip { name = name }) as T;
            return null;
        }

        static A Get<A>(string file, Func<string, A> make) where A : Object
        {
            if (cache.TryGetValue((typeof(A), file), out var o)) return (A)o;
            if (!File.Exists(file)) return null;
            var a = make(file);
            cache[(typeof(A), file)] = a;
            return a;
        }

        /// <summary>
        /// Empty here; Unity's UnloadUnusedAssets frees assets nothing refers to and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    // The text prefab format of DESIGN.md: one line per object, "PATH  Component member=value ...; Component ...".
    static class TextPrefab
    {
        internal static GameObject Load(string file, string rootName)
        {
            var objs = new Dictionary<string, GameObject>();
            var sets = new List<(object target, string assignment)>();
            foreach (var line in File.ReadAllLines(file))
            {
                var tokens = Tokens(line);
                if (tokens.Count == 0) continue;
                var path = tokens[0];
                int slash = path.LastIndexOf('/');
                var go = new GameObject(path == "." ? rootName : path.Substring(slash + 1), true);
                if (path != ".") go.transform.Link(Find(objs, slash < 0 ? "." : path.Substring(0, slash), file).transform);
                objs[path] = go;
                for (int k = 1; k < tokens.Count; k++)
                {
                    if (tokens[k] == ";") continue;
                    var typeName = tokens[k];
                    object target = typeName == "GameObject" ? go : typeName == "Transform" ? (object)go.transform
                        : go.AddComponent(Types.Component(typeName) ?? throw new Exception("Unknown component " + typeName + " in " + file));
                    for (k++; k < tokens.Count && tokens[k] != ";"; k++) sets.Add((target, tokens[k]));
                }
            }
            foreach (var (target, assignment) in sets)
            {
                int eq = assignment.IndexOf('=');
                Set(target, assignment.Substring(0, eq), assignment.Substring(eq + 1), objs, file);
            }
            return objs["."];
        }

        static List<string> Tokens(string line)
        {
            var l = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char ch in line)
            {
                if (ch == '"') { quoted = !quoted; any = true; }
                else if (!quoted && (char.IsWhiteSpace(ch) || ch == ';'))
                {
                    if (any) l.Add(sb.ToString());
                    sb.Clear();
                    any = false;
                    if (ch == ';') l.Add(";");
                }
                else { sb.Append(ch); any = true; }
            }
            if (any) l.Add(sb.ToString());
            return l;
        }

        static GameObject Find(Dictionary<string, GameObject> objs, string path, string file)
        {
            return objs.TryGetValue(path, out var go) ? go : throw new Exception("No object " + path + " in " + file);
        }

        static void Set(object target, string member, string text, Dictionary<string, GameObject> objs, string file)
        {
            if (target is GameObject g)
            {
                if (member == "active") g.active = bool.Parse(text);
                else if (member == "layer") g.layer = int.TryParse(text, out var n) ? n : LayerMask.NameToLayer(text);
                return;
            }
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(member, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                {
                    f.SetValue(target, Parse(text, f.FieldType, objs, file));
                    return;
                }
            }
            var p = target.GetType().GetProperty(member) ?? throw new Exception("No member " + member + " on " + target.GetType().Name + " in " + file);
            p.SetValue(target, Parse(text, p.PropertyType, objs, file));
        }

        static object Parse(string s, Type t, Dictionary<string, GameObject> objs, string file)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s);
            if (t.IsPrimitive) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
            if (t == typeof(GameObject)) return Find(objs, s, file);
            if (typeof(Component).IsAssignableFrom(t) || t.IsInterface) return Find(objs, s, file).GetComponent(t);
            var parts = s.Length == 0 ? new string[0] : s.Split(',');
            if (t.IsArray)
            {
                var a = Array.CreateInstance(t.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++) a.SetValue(Parse(parts[i], t.GetElementType(), objs, file), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in parts) l.Add(Parse(x, t.GetGenericArguments()[0], objs, file));
                return l;
            }
            var v = Array.ConvertAll(parts, x => float.Parse(x, CultureInfo.InvariantCulture));
            if (t == typeof(Vector2)) return new Vector2(v[0], v[1]);
            if (t == typeof(Vector3)) return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
            if (t == typeof(Color)) return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1);
            throw new Exception("Cannot read " + t.Name + " from " + s + " in " + file);
        }
    }
}
