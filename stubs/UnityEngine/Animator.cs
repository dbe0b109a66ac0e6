// Part of the Unity engine stand-in: stands in for Animator - bool and trigger parameters, and animation
// events given by the host as "when parameter P turns to V, send message M".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps parameter values; a change matching an event entry sends its message to the animator's
    /// object in the animation-event phase of the next frame.
    /// </summary>
    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        private readonly List<int> order = new List<int>();
        private readonly Dictionary<int, bool> values = new Dictionary<int, bool>();
        private readonly List<EventEntry> entries = new List<EventEntry>();

        /// <summary>A stable number for a parameter name (32-bit FNV-1a of its UTF-8 bytes).</summary>
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? string.Empty))
            {
                hash = unchecked((hash ^ b) * 16777619);
            }
            int result = unchecked((int)hash);
            lock (names)
            {
                names[result] = name;
            }
            return result;
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public void SetBool(int id, bool value)
        {
            Change(id, value, false);
        }

        public bool GetBool(string name)
        {
            return GetBool(StringToHash(name));
        }

        public bool GetBool(int id)
        {
            bool value;
            return values.TryGetValue(id, out value) && value;
        }

        public void SetTrigger(string name)
        {
            SetTrigger(StringToHash(name));
        }

        /// <summary>Sets the trigger; it shows true until reset, and each set counts as turning to true.</summary>
        public void SetTrigger(int id)
        {
            Change(id, true, true);
        }

        public void ResetTrigger(string name)
        {
            ResetTrigger(StringToHash(name));
        }

        public void ResetTrigger(int id)
        {
            Change(id, false, false);
        }

        /// <summary>Host: when the parameter turns to the value, send the message to this object next frame.</summary>
        public void AddEvent(string parameter, bool value, string message)
        {
            int id = StringToHash(parameter);
            Known(id);
            entries.Add(new EventEntry(id, value, message));
        }

        /// <summary>Host: each known parameter (set, or named by an event) with its value, in order of first use.</summary>
        public IEnumerable<KeyValuePair<string, bool>> parameters
        {
            get
            {
                return order.Select(x => new KeyValuePair<string, bool>(NameOf(x), GetBool(x))).ToArray();
            }
        }

        private void Change(int id, bool value, bool always)
        {
            bool old = GetBool(id);
            Known(id);
            values[id] = value;
            if (old == value && !always)
            {
                return;
            }
            foreach (EventEntry entry in entries)
            {
                if (entry.parameter == id && entry.value == value)
                {
                    EngineHost.QueueAnimationEvent(this, entry.message);
                }
            }
        }

        private void Known(int id)
        {
            if (!order.Contains(id))
            {
                order.Add(id);
            }
        }

        private static string NameOf(int id)
        {
            string name;
            lock (names)
            {
                return names.TryGetValue(id, out name) ? name : id.ToString();
            }
        }

        internal override void CopyStateFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyStateFrom(source, remap);
            Animator animator = (Animator)source;
            order.AddRange(animator.order);
            foreach (KeyValuePair<int, bool> pair in animator.values)
            {
                values[pair.Key] = pair.Value;
            }
            entries.AddRange(animator.entries);
        }

        private struct EventEntry
        {
            public readonly int parameter;
            public readonly bool value;
            public readonly string message;

            public EventEntry(int parameter, bool value, string message)
            {
                this.parameter = parameter;
                this.value = value;
                this.message = message;
            }
        }
    }
}
