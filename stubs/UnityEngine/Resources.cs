// Stands in for UnityEngine.Resources: data and view files from Resources/ beside the build, blank placeholders for art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal string m_Text;

        public string text => m_Text;
    }

    public class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void ClearCache() => s_Cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>Every asset of the type in the folder and below, in name order (art: a blank placeholder for each file there).</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            // Only files ending in .xml are listed, so an asset of the type kept under any other
            // extension is left out, whereas Unity's LoadAll returns every asset of the type at
            // the path.
            return Directory.GetFiles(dir, "*.xml", SearchOption.AllDirectories)
                .Select(f => Path.GetRelativePath(Root, f).Replace('\\', '/'))
                .Select(f => f.Substring(0, f.Length - Path.GetExtension(f).Length))
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load<T>(f)).Where(a => a != null).ToArray();
        }

        // The same path and type give the same asset until the next Engine.Boot.
        static Object Load(string path, Type type)
        {
            string key = type.FullName + "|" + path;
            if (s_Cache.TryGetValue(key, out Object asset) && asset) return asset;
            string leaf = Path.GetFileName(path);
            if (typeof(TextAsset).IsAssignableFrom(type))
            {
                string file = FindFile(path);
                asset = file == null ? null : new TextAsset { m_Name = leaf, m_Text = File.ReadAllText(file) };
            }
            else if (type == typeof(Object) || type == typeof(GameObject))
            {
                string file = Path.Combine(Root, path + ".xml");
                // A path with no view file gives a new blank GameObject named after the leaf in
                // this stub, where Unity's Load returns null for an asset that does not exist.
                asset = File.Exists(file) ? ReadView(file, leaf) : new GameObject(leaf, false);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                var template = (GameObject)Load(path, typeof(GameObject));
                // With no view file, the component is attached to that blank template, so a
                // missing path still yields a component here, while Unity returns null when no
                // such asset exists; with a view file that lacks the component, the result is
                // null, as in Unity.
                asset = template.GetComponent(type) ?? (File.Exists(Path.Combine(Root, path + ".xml")) ? null : template.AttachComponent(type));
            }
            else if (!type.IsAbstract)
            {
                // Any other concrete type, such as art, is made fresh and empty whether or not a
                // file exists, while Unity returns null for a missing asset.
                asset = (Object)Activator.CreateInstance(type, true);
                asset.m_Name = leaf;
            }
            if (asset != null) s_Cache[key] = asset;
            return asset;
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(Root, path), dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
        }

        #region Views
        /// <summary>
        /// A prefab template (outside the scene) from its view file: an XML tree of GameObject elements
        /// (name, active, layer, tag) holding Component elements (type), whose Field elements (name) set
        /// that member from their text, from their Item elements for an array or list, or from a
        /// ref="path/from/root" to an object of the tree.
        /// </summary>
        static GameObject ReadView(string file, string leaf)
        {
            var components = new List<KeyValuePair<Component, XElement>>();
            XElement rootElement = XDocument.Load(file).Root;
            GameObject root = Build(rootElement, null, components, leaf);
            foreach (var pair in components)
            {
                foreach (XElement field in pair.Value.Elements("Field"))
                {
                    try { SetField(root, pair.Key, field); }
                    catch (Exception e)
                    {
                        Debug.LogError("Resources " + file + ": field " + (string)field.Attribute("name") + " of " + pair.Key.GetType().Name + ": " + e.Message);
                    }
                }
            }
            return root;
        }

        static GameObject Build(XElement e, Transform parent, List<KeyValuePair<Component, XElement>> components, string defaultName)
        {
            var go = new GameObject((string)e.Attribute("name") ?? defaultName, false)
            {
                m_ActiveSelf = (string)e.Attribute("active") != "false",
                m_Layer = (int?)e.Attribute("layer") ?? 0,
                m_Tag = (string)e.Attribute("tag") ?? "Untagged",
            };
            if (parent != null) go.transform.SetParentRaw(parent);
            foreach (XElement c in e.Elements("Component"))
            {
                string typeName = (string)c.Attribute("type");
                Type type = FindType(typeName);
                if (type == null)
                {
                    Debug.LogError("Resources: no component type " + typeName);
                    continue;
                }
                Component component = type == typeof(Transform) ? go.transform : go.AttachComponent(type);
                components.Add(new KeyValuePair<Component, XElement>(component, c));
            }
            foreach (XElement child in e.Elements("GameObject")) Build(child, go.transform, components, "GameObject");
            return go;
        }

        static Type FindType(string name)
        {
            if (name == null) return null;
            if (s_Types.TryGetValue(name, out Type found)) return found;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                found = types.FirstOrDefault(t => (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t));
                if (found != null) break;
            }
            if (found != null) s_Types[name] = found;
            return found;
        }

        static void SetField(GameObject root, Component component, XElement element)
        {
            string name = (string)element.Attribute("name");
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            FieldInfo field = null;
            PropertyInfo property = null;
            for (Type t = component.GetType(); t != null && field == null && property == null; t = t.BaseType)
            {
                field = t.GetField(name, flags);
                property = field == null ? t.GetProperty(name, flags) : null;
                if (property != null && !property.CanWrite) property = null;
            }
            if (field == null && property == null) throw new MissingMemberException(component.GetType().Name, name);
            Type type = field?.FieldType ?? property.PropertyType;

            object value;
            if (element.Attribute("ref") != null)
            {
                value = Reference(root, (string)element.Attribute("ref"), type);
            }
            else if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type itemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = element.Elements("Item")
                    .Select(i => i.Attribute("ref") != null ? Reference(root, (string)i.Attribute("ref"), itemType) : Parse(i.Value, itemType)).ToList();
                IList list = type.IsArray ? Array.CreateInstance(itemType, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    if (type.IsArray) list[i] = items[i];
                    else list.Add(items[i]);
                }
                value = list;
            }
            else
            {
                value = Parse(element.Value, type);
            }
            if (field != null) field.SetValue(component, value);
            else property.SetValue(component, value);
        }

        // "path/from/root" ("." is the root): the object, its transform, or its component of the asked type.
        static object Reference(GameObject root, string path, Type type)
        {
            Transform target = path == "." ? root.transform : root.transform.Find(path);
            if (ReferenceEquals(target, null)) throw new ArgumentException("no object at " + path);
            if (type == typeof(GameObject)) return target.gameObject;
            return typeof(Component).IsAssignableFrom(type) ? target.gameObject.GetComponent(type) : null;
        }

        static object Parse(string text, Type type)
        {
            float[] Numbers() => text.Split(',').Select(s => float.Parse(s.Trim(), CultureInfo.InvariantCulture)).ToArray();
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text.Trim(), true);
            if (type == typeof(Vector2)) { float[] n = Numbers(); return new Vector2(n[0], n[1]); }
            if (type == typeof(Vector3)) { float[] n = Numbers(); return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f); }
            if (type == typeof(Color)) { float[] n = Numbers(); return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f); }
            if (type.IsPrimitive) return Convert.ChangeType(text.Trim(), type, CultureInfo.InvariantCulture);
            // A type that converts from a plain value (e.g. the anti-cheat ints and floats).
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (m.Name != "op_Implicit" || m.ReturnType != type) continue;
                Type from = m.GetParameters()[0].ParameterType;
                if (from.IsPrimitive || from == typeof(string)) return m.Invoke(null, new[] { Parse(text, from) });
            }
            throw new NotSupportedException("cannot read a " + type.Name + " from \"" + text + "\"");
        }
        #endregion
    }
}
