/*
 * Replays command-line arguments against LookTarget.Main: a name sets the target of that name, "-"
 * clears it, and Printer writes each reported change.
 */
using System;
using System.Collections.Generic;
using Player;
using UnityEngine;

namespace Example
{
    // Plays the engine's part.
    internal static class Program
    {
        public static void Main(string[] args)
        {
            new LookTarget();
            LookTarget.OnChangeHandlers.Add(new Printer());
            var targets = new Dictionary<string, InteractionTarget>();
            foreach (var name in args)
            {
                if (name == "-")
                {
                    LookTarget.Main.Clear();
                    continue;
                }

                // A name's target is built once and reused: for Door Lamp Door, the third step
                // passes the first Door's component.
                LookTarget.Main.Set(targets.GetValueOrDefault(name)
                    ?? (targets[name] = new GameObject(name).AddComponent<InteractionTarget>()));
            }
        }

        private class Printer : LookTarget.IChangeHandler
        {
            public void OnChange(LookTarget oldTarget, LookTarget newTarget) =>
                Console.WriteLine($"{Name(oldTarget)} -> {Name(newTarget)}");

            /// <summary>
            /// A LookTarget with no target prints as nothing.
            /// </summary>
            private static string Name(LookTarget look) => look.Target?.gameObject.name ?? "nothing";
        }
    }
}
