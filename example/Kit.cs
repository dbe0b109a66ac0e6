// Host program: small helpers that build scene objects in code, as Unity's scene loader would.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds scene objects, components and ScriptableObject assets in code and fills their
    /// serialized fields by reflection, so the scene builders can wire the game's objects by field
    /// name. Every Add and Asset overload passes its new object through Set, which takes name and
    /// value pairs and finds each name with Field across the whole class chain. The overloads
    /// taking a type name resolve it in the game's assembly, which reaches types the game keeps
    /// internal. The UI helpers build on Obj: Canvas, Label, Button and Panel each create or extend
    /// an object and return the part the caller wires next.
    /// </summary>
    static class Kit
    {
        static readonly Assembly game = typeof(Game.GameManager).Assembly;

        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float width = 0)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform);
            }
            // x and y set the local position under the parent; width sets both sides of the rect,
            // so a panel gets a square size and the default zero gives an empty rect.
            go.transform.localPosition = new Vector3(x, y, 0);
            ((RectTransform)go.transform).sizeDelta = new Vector2(width, width);
            return go;
        }

        public static T Add<T>(GameObject go, params object[] fields) where T : Component
        {
            return Set(go.AddComponent<T>(), fields);
        }

        /// <summary>Adds a component by its type name, for the types the game keeps internal.</summary>
        public static Component Add(GameObject go, string type, params object[] fields)
        {
            // GetType is asked to throw, so a type name missing from the game's assembly fails
            // here instead of adding nothing.
            return Set(go.AddComponent(game.GetType(type, true)), fields);
        }

        public static T Asset<T>(params object[] fields) where T : ScriptableObject
        {
            return Set(ScriptableObject.CreateInstance<T>(), fields);
        }

        public static ScriptableObject Asset(string type, params object[] fields)
        {
            return Set(ScriptableObject.CreateInstance(game.GetType(type, true)), fields);
        }

        /// <summary>Sets serialized fields by name (name, value pairs), private and inherited ones too.</summary>
        public static T Set<T>(T target, params object[] fields)
        {
            // Fields come in pairs: the even index holds the field name and the next one its
            // value. An object[] value becomes a new instance of the field's own list type, filled
            // item by item, so "systemsList", new object[] { a, b } sets a list holding a and b
            // rather than the array.
            for (int i = 0; i < fields.Length; i += 2)
            {
                var field = Field(target.GetType(), (string)fields[i]);
                var value = fields[i + 1];
                if (value is object[] items)
                {
                    var list = (IList)Activator.CreateInstance(field.FieldType);
                    foreach (var item in items)
                    {
                        list.Add(item);
                    }
                    value = list;
                }
                field.SetValue(target, value);
            }
            return target;
        }

        static FieldInfo Field(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            // DeclaredOnly plus the walk up BaseType reaches private fields declared in base
            // classes, which GetField on the derived type alone would not return; the most derived
            // declaration of a name wins.
            for (var t = type; t != null; t = t.BaseType)
            {
                var field = t.GetField(name, flags);
                if (field != null)
                {
                    return field;
                }
            }
            // A misspelled or absent field name fails here rather than being skipped.
            throw new MissingFieldException(type.Name, name);
        }

        /// <summary>A canvas root with its raycaster, as each panel of the game has.</summary>
        public static GameObject Canvas(string name)
        {
            var go = Obj(name);
            go.AddComponent<Canvas>();
            go.AddComponent<GraphicRaycaster>();
            return go;
        }

        public static Text Label(GameObject parent, string name, string key = null, float x = 0)
        {
            var text = Obj(name, parent, x).AddComponent<Text>();
            if (key != null)
            {
                Add<TextLocalizator>(text.gameObject, "textComponent", text, "keyValue", key);
            }
            return text;
        }

        public static Button Button(GameObject parent, string name, UnityAction onClick, string key = null, float x = 0)
        {
            var go = Obj(name, parent, x);
            var button = go.AddComponent<Button>();
            button.onClick.AddListener(onClick);
            if (key != null)
            {
                // Only a keyed button gets a child label, named after the button plus "Label"; a
                // button without a key has no text.
                Label(go, name + "Label", key);
            }
            return button;
        }

        public static Image Image(GameObject go, Sprite sprite = null)
        {
            var image = go.AddComponent<Image>();
            image.sprite = sprite;
            return image;
        }

        public static Animator Animator(GameObject go)
        {
            return go.AddComponent<Animator>();
        }

        public static CanvasGroup Group(GameObject go, bool interactable)
        {
            var group = go.AddComponent<CanvasGroup>();
            group.interactable = interactable;
            return group;
        }

        /// <summary>An animated panel: its CanvasGroup shows while the animator's parameter says so.</summary>
        public static Animator Panel(GameObject go, string parameter, float triggerTime = 0)
        {
            var animator = Animator(go);
            // The group starts non-interactable; PanelAnimation then sets its alpha and
            // interactable each frame from the parameter, and a nonzero triggerTime treats the
            // parameter as a trigger that shows the panel for that many seconds.
            Add<PanelAnimation>(go, "animator", animator, "group", Group(go, false), "parameter", parameter, "triggerTime", triggerTime);
            return animator;
        }

        public static LogicModel.BinaryVector Vector(int size, params int[] ones)
        {
            // One component for each index from 0 to size - 1, set to one where the index is
            // listed: Vector(3, 0, 2) gives one, zero, one; listed indices outside the range are
            // ignored.
            return new LogicModel.BinaryVector(Enumerable.Range(0, size)
                .Select(i => ones.Contains(i) ? LogicModel.BVComponent.one : LogicModel.BVComponent.zero));
        }
    }
}
