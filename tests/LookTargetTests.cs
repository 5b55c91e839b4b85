/*
 * Checks how LookTarget reports changes and moves Main. Each test instance adds two recording
 * handlers to the static OnChangeHandlers list and removes them in Dispose. Every OnChange call is
 * logged with the handler that got it, so one change told to both handlers gives two entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Player.Tests
{
    public class LookTargetTests : IDisposable
    {
        private readonly List<(Handler By, LookTarget Old, LookTarget New)> calls = new();
        private readonly Handler[] handlers;

        public LookTargetTests()
        {
            this.handlers = new[] { new Handler(this.calls), new Handler(this.calls) };
            LookTarget.OnChangeHandlers.AddRange(this.handlers);
        }

        /// <summary>
        /// Removes only this instance's handlers, leaving any others in the static list.
        /// </summary>
        public void Dispose() => LookTarget.OnChangeHandlers.RemoveAll(h => this.handlers.Contains(h));

        [Fact]
        public void SetTakesMainAndHandsOnASnapshot()
        {
            var door = Make("Door");
            var look = Fresh();
            look.Set(door);
            look.Set(Make("Lamp"));
            look.Set(look.Target);

            Assert.Same(look, LookTarget.Main);
            Assert.Equal("Lamp", look.Target.gameObject.name);
            // The Door and Lamp changes give two entries each; setting the current target again is
            // expected to add none.
            Assert.Equal(4, this.calls.Count);
            // The old argument is expected to be a snapshot still holding Door, while look, passed
            // as new, now holds Lamp.
            Assert.Same(door, this.calls[3].Old.Target);
            Assert.Same(look, this.calls[3].New);
        }

        [Fact]
        public void ClearTellsOnce()
        {
            var door = Make("Door");
            var look = Fresh();
            look.Set(door);
            look.Clear();
            look.Clear();

            Assert.Null(look.Target);
            // The second Clear, with nothing left to clear, is expected to add no entries.
            Assert.Equal(4, this.calls.Count);
            Assert.Same(door, this.calls[3].Old.Target);
        }

        [Fact]
        public void HandlersRunInOrderAdded()
        {
            Fresh().Set(Make("Door"));

            // Both handlers get the one change, in the order they were added.
            Assert.Equal(this.handlers, this.calls.Select(c => c.By));
        }

        [Fact]
        public void OnlySetMovesMain()
        {
            var look = Fresh();
            var other = Fresh();
            other.Set(Make("Lamp"));
            look.Set(Make("Door"));
            // Neither constructor is expected to move Main off look.
            new LookTarget(look);
            new LookTarget();
            Assert.Same(look, LookTarget.Main);

            // Set moves Main even when given null.
            other.Set(null);
            Assert.Same(other, LookTarget.Main);
        }

        [Fact]
        public void IsNullFollowsTarget()
        {
            var look = Fresh();
            Assert.True(look.IsNull);
            look.Set(Make("Door"));
            Assert.False(look.IsNull);
        }

        private static InteractionTarget Make(string name) => new GameObject(name).AddComponent<InteractionTarget>();

        // A snapshot copy does not take Main.
        private static LookTarget Fresh() => new(new LookTarget());

        private sealed class Handler(List<(Handler, LookTarget, LookTarget)> calls) : LookTarget.IChangeHandler
        {
            public void OnChange(LookTarget oldTarget, LookTarget newTarget) => calls.Add((this, oldTarget, newTarget));
        }
    }
}
