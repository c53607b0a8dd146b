using System;
using System.IO.IsolatedStorage;
using System.Reflection;
using KillCockroach;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KillCockroach.Tests
{
    /// <summary>
    /// Game1 joined with the phone stand-in as Program joins them, its first frame run. Frames are
    /// not held to the game's ten a second, so that a test runs many of them quickly.
    /// MonoGame's sound can't be started twice in a process, so a game is left undisposed.
    /// </summary>
    sealed class Phone
    {
        public readonly Game1 Game;
        public readonly PhoneHost Host;

        public Phone()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                store.DeleteFile("mydata.txt");
            }
            this.Game = new Game1();
            this.Host = new PhoneHost(this.Game);
            this.Game.Components.Add(this.Host);
            this.Game.IsFixedTimeStep = false;
            this.Game.RunOneFrame();
        }

        public int Status
        {
            get { return Get<int>(this.Game, "mGameStatus"); }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                this.Game.RunOneFrame();
            }
        }

        public void Tap(int x, int y)
        {
            this.Host.Touch(TouchLocationState.Pressed, new Vector2(x, y));
            this.Frames(1);
            this.Host.Touch(TouchLocationState.Released, new Vector2(x, y));
            this.Frames(1);
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
        }

        public static void Set(object owner, string field, object value)
        {
            owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(owner, value);
        }
    }
}
