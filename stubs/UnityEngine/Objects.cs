// Stands in for the Unity engine: vectors, objects, components and transforms, with only the
// members that the game's scripts call and the few that the host needs to build a scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Unity also gives zero for magnitudes up to 1e-5; here only an exact zero does.
        /// </summary>
        public Vector3 normalized => magnitude == 0f ? zero : this * (1f / magnitude); //a zero vector stays zero

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public class Object
    {
        internal bool destroyed; //set at the end of the frame that Destroy was called in

        public static void Destroy(Object obj)
        {
            Engine.destroying.Add(obj); //takes effect at the end of the frame
        }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;

        public static bool operator ==(Object a, Object b) => !Alive(a) && !Alive(b) || ReferenceEquals(a, b); //a destroyed object equals null
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this); //part of the loaded scene
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Finds inactive objects too; Unity's GameObject.Find returns only active ones.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name); //for the host
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Transform parent; //a child follows its parent's position and its turn about the up axis
        public Vector3 localPosition;
        Vector3 localAngles;

        float ParentTurn => parent == null ? 0f : parent.eulerAngles.y;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Turn(localPosition, ParentTurn); }
            set { localPosition = parent == null ? value : Turn(value - parent.position, -ParentTurn); }
        }

        public Vector3 eulerAngles
        {
            get { return Wrap(localAngles + Vector3.up * ParentTurn); }
            set { localAngles = value - Vector3.up * ParentTurn; }
        }

        public void Rotate(Vector3 eulers)
        {
            eulerAngles = eulerAngles + eulers;
        }

        static Vector3 Turn(Vector3 v, float degrees) //turns v about the up axis, clockwise seen from above
        {
            float sin = MathF.Sin(degrees * MathF.PI / 180f), cos = MathF.Cos(degrees * MathF.PI / 180f);
            return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
        }

        static Vector3 Wrap(Vector3 v) => new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z));
        static float Wrap(float degrees) => (degrees % 360f + 360f) % 360f; //0 to 360 as the engine shows angles
    }
}
