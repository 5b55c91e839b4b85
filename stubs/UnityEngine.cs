// Plain stand-in for the Unity engine: only the members the project calls.
using System;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject
    {
        public string name { get; set; }

        public GameObject(string name) => this.name = name;

        /// <summary>
        /// Unlike Unity, the new component is not attached to the GameObject.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() => new T { gameObject = this };
    }
}
