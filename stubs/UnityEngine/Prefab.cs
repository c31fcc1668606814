// Stand-in for Unity's prefab assets: reads the project's text prefab format into a template GameObject hierarchy
// (never awake, never in the scene). One object a line, two spaces of indentation a level: name, component types,
// Type.member=value, layer=N, pos=, rot=, scale=, tag=, inactive; '@path' values refer to objects of the prefab;
// list elements are separated by ',' (by ';' in lists of vectors or colours).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class Prefab
    {
        static Dictionary<string, Type> componentTypes;

        internal static GameObject Read(string file)
        {
            GameObject root = null;
            List<GameObject> stack = new List<GameObject>();
            List<Action> assignments = new List<Action>();
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                int depth = (line.Length - line.TrimStart(' ').Length) / 2;
                List<string> tokens = Tokens(line.Trim());
                GameObject go = new GameObject(tokens[0], true);
                if (depth == 0) root = go;
                else go.transform.SetParent(stack[depth - 1].transform, false);
                if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                for (int i = 1; i < tokens.Count; i++)
                {
                    string tok = tokens[i];
                    int eq = tok.IndexOf('=');
                    if (eq < 0)
                    {
                        if (tok == "inactive") go.m_Active = false;
                        else go.AddComponent(ComponentType(tok));
                        continue;
                    }
                    string key = tok.Substring(0, eq), value = tok.Substring(eq + 1);
                    switch (key)
                    {
                        case "layer": go.layer = int.Parse(value); break;
                        case "tag": go.tag = value; break;
                        case "pos": go.transform.localPosition = (Vector3)Convert(value, typeof(Vector3), null); break;
                        case "rot": go.transform.localRotation = Quaternion.Euler((Vector3)Convert(value, typeof(Vector3), null)); break;
                        case "scale": go.transform.localScale = (Vector3)Convert(value, typeof(Vector3), null); break;
                        default:
                            GameObject target = go;
                            assignments.Add(() => Assign(target, key, value, root));
                            break;
                    }
                }
            }
            foreach (Action a in assignments) a();
            return root;
        }

        static List<string> Tokens(string line)
        {
            List<string> tokens = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char ch in line)
            {
                if (ch == '"') { quoted = !quoted; any = true; }
                else if (ch == ' ' && !quoted) { if (any) tokens.Add(sb.ToString()); sb.Clear(); any = false; }
                else { sb.Append(ch); any = true; }
            }
            if (any) tokens.Add(sb.ToString());
            return tokens;
        }

        // Component types by simple name across the loaded assemblies (and the ones they reference).
        static Type ComponentType(string name)
        {
            if (componentTypes == null || !componentTypes.ContainsKey(name))
            {
                List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
                foreach (Assembly a in assemblies.ToArray())
                    foreach (AssemblyName r in a.GetReferencedAssemblies())
                        try { if (!assemblies.Exists(x => x.GetName().Name == r.Name)) assemblies.Add(Assembly.Load(r)); } catch (Exception) { }
                componentTypes = new Dictionary<string, Type>();
                foreach (Assembly a in assemblies)
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                        if (t != null && typeof(Component).IsAssignableFrom(t) && !componentTypes.ContainsKey(t.Name)) componentTypes[t.Name] = t;
                }
            }
            if (!componentTypes.TryGetValue(name, out Type type)) throw new InvalidDataException("Prefab component type not found: " + name);
            return type;
        }

        static void Assign(GameObject go, string key, string value, GameObject root)
        {
            int dot = key.IndexOf('.');
            string typeName = key.Substring(0, dot), member = key.Substring(dot + 1);
            Component comp = go.components.FindLast(c => { for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == typeName) return true; return false; });
            if (comp == null) throw new InvalidDataException("Prefab object " + go.name + " has no " + typeName);
            for (Type t = comp.GetType(); t != null; t = t.BaseType)
            {
                // Any field, public or private, and any writable property can be set from a prefab
                // line here, whereas Unity's serialized prefabs fill only serializable fields
                // (public or marked [SerializeField]) and never properties.
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(member, flags);
                if (f != null) { f.SetValue(comp, Convert(value, f.FieldType, root)); return; }
                PropertyInfo p = t.GetProperty(member, flags);
                if (p != null && p.CanWrite) { p.SetValue(comp, Convert(value, p.PropertyType, root)); return; }
            }
            throw new InvalidDataException("Prefab: " + typeName + " has no member " + member);
        }

        static object Convert(string value, Type type, GameObject root)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (type == typeof(string)) return value;
            if (type.IsEnum) return Enum.Parse(type, value, true);
            if (type == typeof(LayerMask)) return (LayerMask)int.Parse(value);
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color))
            {
                float[] n = Array.ConvertAll(value.Split(','), s => float.Parse(s, inv));
                if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
                if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
                return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
            }
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                string[] parts = value.Length == 0 ? new string[0] : value.Split(element == typeof(Vector3) || element == typeof(Vector2) || element == typeof(Color) ? ';' : ',');
                Array arr = Array.CreateInstance(element, parts.Length);
                for (int i = 0; i < parts.Length; i++) arr.SetValue(Convert(parts[i], element, root), i);
                if (type.IsArray) return arr;
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object o in arr) list.Add(o);
                return list;
            }
            if (value.StartsWith("@"))
            {
                Transform t = value.Length == 1 ? root.transform : root.transform.Find(value.Substring(1));
                if (t == null) throw new InvalidDataException("Prefab reference not found: " + value);
                if (type == typeof(GameObject)) return t.gameObject;
                return t.gameObject.GetComponent(type);
            }
            return System.Convert.ChangeType(value, type, inv);
        }
    }
}
