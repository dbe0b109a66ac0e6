// Part of the Unity engine stand-in: stands in for the input device (Input, KeyCode, Touch), the camera
// (Camera) and 2D physics queries and bodies (Physics2D, Collider2D, CircleCollider2D, Rigidbody2D).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Key codes, with Unity's numbers.
    /// </summary>
    public enum KeyCode
    {
        /// <summary>
        /// Only some of Unity's key codes are defined here, and those that are defined keep Unity's
        /// numbers.
        /// </summary>
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// The device as the host feeds it: keys, mouse button 0 and touches hold for one frame.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        private static bool mouseDown;
        private static Vector3 pointer;
        private static Touch[] currentTouches = new Touch[0];

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key) || (key == KeyCode.Mouse0 && mouseDown);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 can read as pressed in this stub, while Unity also reports buttons 1
            // and 2, the right and middle buttons.
            return button == 0 && mouseDown;
        }

        public static Vector3 mousePosition
        {
            get { return pointer; }
        }

        public static int touchCount
        {
            get { return currentTouches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])currentTouches.Clone(); }
        }

        internal static void Tap(Vector2 screenPosition)
        {
            mouseDown = true;
            pointer = screenPosition;
            currentTouches = new[]
            {
                new Touch { fingerId = 0, position = screenPosition, phase = TouchPhase.Began }
            };
        }

        /// <summary>End of a frame: the one-frame input is gone; the pointer stays where it was.</summary>
        internal static void EndFrame()
        {
            keysDown.Clear();
            keysUp.Clear();
            mouseDown = false;
            currentTouches = new Touch[0];
        }

        internal static void Clear()
        {
            EndFrame();
            pointer = Vector3.zero;
        }
    }

    /// <summary>
    /// A camera; screen units are world units here.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>The first running, enabled camera in creation order.</summary>
        public static Camera main
        {
            // Here any enabled camera on a running object qualifies, while Unity's Camera.main
            // only returns a camera whose object is tagged MainCamera.
            get
            {
                foreach (GameObject gameObject in EngineHost.AllObjects())
                {
                    if (!gameObject.IsRunning)
                    {
                        continue;
                    }
                    foreach (Component component in gameObject.components)
                    {
                        Camera camera = component as Camera;
                        if (camera != null && camera.enabled)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // This stub returns the point unchanged, while Unity maps it through the camera's
            // projection and transform.
            return position;
        }
    }

    /// <summary>
    /// 2D physics queries against the circle colliders of running objects.
    /// </summary>
    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return OverlapCircle(point, 0);
        }

        /// <summary>The first collider (in creation order) whose circle touches the given one.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius)
        {
            // Only circle colliders are tested, by the distance to their object's position,
            // without offset or scale. Unity tests every kind of 2D collider.
            foreach (GameObject gameObject in EngineHost.AllObjects())
            {
                if (!gameObject.IsRunning)
                {
                    continue;
                }
                foreach (Component component in gameObject.components)
                {
                    CircleCollider2D circle = component as CircleCollider2D;
                    if (circle == null || !circle.enabled)
                    {
                        continue;
                    }
                    Vector2 centre = gameObject.transform.position;
                    if (Vector2.Distance(centre, point) <= radius + circle.radius)
                    {
                        return circle;
                    }
                }
            }
            return null;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public CircleCollider2D()
        {
            radius = 0.5f;
        }

        public float radius { get; set; }

        internal override void CopyStateFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyStateFrom(source, remap);
            radius = ((CircleCollider2D)source).radius;
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = 3,
        FreezeAll = 7
    }

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    /// <summary>
    /// A body that keeps its values; nothing simulates it.
    /// </summary>
    public sealed class Rigidbody2D : Component
    {
        private Vector2 currentVelocity;
        private bool sleeping;

        public Rigidbody2D()
        {
            mass = 1;
        }

        public Vector2 velocity
        {
            get { return currentVelocity; }
            set
            {
                currentVelocity = value;
                if (value != Vector2.zero)
                {
                    sleeping = false;
                }
            }
        }

        public float mass { get; set; }

        public RigidbodyType2D bodyType { get; set; }

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public RigidbodyConstraints2D constraints { get; set; }

        /// <summary>Only a dynamic body moves: Impulse adds force/mass, Force adds force/mass times the frame time.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // Here the velocity changes at once, and Force is scaled by Time.deltaTime, while
            // Unity applies forces during its physics step. The constraints are stored but never
            // read, so a frozen axis still gains velocity, unlike in Unity.
            if (bodyType != RigidbodyType2D.Dynamic || mass <= 0)
            {
                return;
            }
            Vector2 change = force / mass;
            if (mode == ForceMode2D.Force)
            {
                change *= Time.deltaTime;
            }
            currentVelocity += change;
            sleeping = false;
        }

        public void Sleep()
        {
            currentVelocity = Vector2.zero;
            sleeping = true;
        }

        public void WakeUp()
        {
            sleeping = false;
        }

        public bool IsSleeping()
        {
            return sleeping;
        }

        internal override void CopyStateFrom(Component source, Func<Object, Object> remap)
        {
            Rigidbody2D body = (Rigidbody2D)source;
            currentVelocity = body.currentVelocity;
            sleeping = body.sleeping;
            mass = body.mass;
            bodyType = body.bodyType;
            constraints = body.constraints;
        }
    }
}
