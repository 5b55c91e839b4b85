/*
 * Tracks what the player is looking at as one InteractionTarget and reports each change to a
 * static list of handlers. Set and Clear copy the current state before changing it, so handlers
 * get an old snapshot and the live instance. Main is the first instance built with the
 * parameterless constructor, or the last whose target Set changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    [Serializable]
    public record LookTarget
    {
        public interface IChangeHandler
        {
            /// <summary>
            /// Called when LookTarget's target changes.
            /// </summary>
            void OnChange(LookTarget oldTarget, LookTarget newTarget);
        }

        /// <summary>
        /// Shared by every instance; a change on any LookTarget calls each handler in list order.
        /// </summary>
        public static List<IChangeHandler> OnChangeHandlers { get; private set; } = new();

        public static LookTarget Main { get; private set; }

        /// <summary>
        /// The game object that the player is looking at.
        /// </summary>
        [field: SerializeField]
        public InteractionTarget Target { get; private set; } = null;

        /// <summary>
        /// Is there no target?
        /// </summary>
        public bool IsNull => this.Target == null;

        public LookTarget()
        {
            if (Main == null)
            {
                Main = this;
            }
        }

        /// <summary>
        /// Copies only Target and leaves Main alone, so snapshots never become Main.
        /// </summary>
        public LookTarget(LookTarget lookTarget)
        {
            this.Target = lookTarget.Target;
        }

        /// <summary>
        /// Unset the target.
        /// </summary>
        public void Clear()
        {
            if (this.IsNull)
            {
                return;
            }

            // The new side passed on is this itself, not a copy, so it reflects any later changes.
            var oldTarget = new LookTarget(this);
            this.ClearInternal();
            this.NotifyOnChange(oldTarget, this);
        }

        private void ClearInternal()
        {
            if (this.IsNull)
            {
                return;
            }

            this.Target = null;
        }

        /// <summary>
        /// Set the target.
        /// </summary>
        /// <param name="target">The game object to set it to.</param>
        public void Set(InteractionTarget target)
        {
            // Passing null to a non-null target clears it like Clear, but also makes this Main.
            if (this.Target == target)
            {
                return;
            }

            var oldTarget = new LookTarget(this);
            this.ClearInternal();

            this.Target = target;
            Main = this;
            
            this.NotifyOnChange(oldTarget, this);
        }

        private void NotifyOnChange(LookTarget oldTarget, LookTarget newTarget)
        {
            // With no target the name logs as empty.
            Debug.Log($"Looking at {this.Target?.gameObject.name}");
            foreach (var handler in OnChangeHandlers)
            {
                handler.OnChange(oldTarget, newTarget);
            }
        }
    }
}
