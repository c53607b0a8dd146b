using System;
using System.Collections.Generic;
using System.IO;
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
    /// Game1 joined with the phone stand-in as Program joins them, its first frame run, with an
    /// empty data file and a new application service. Frames are not held to the game's ten a second, so that a test runs many of
    /// them quickly. MonoGame's sound can't be started twice in a process, so a game is left
    /// undisposed, and kept from the collector, which would free what SDL still calls.
    /// </summary>
    sealed class Phone
    {
        private static List<Phone> mPhones = new List<Phone>();

        public readonly Game1 Game;
        public readonly PhoneHost Host;

        public Phone()
        {
            ClearData();
            // A new start of the game on the phone has a new application service.
            typeof(PhoneApplicationService).GetField("mCurrent", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new PhoneApplicationService());
            this.Game = new Game1();
            this.Host = new PhoneHost(this.Game);
            this.Game.Components.Add(this.Host);
            this.Game.IsFixedTimeStep = false;
            this.Game.mRd = new Random(7);
            this.Game.RunOneFrame();
            mPhones.Add(this);
        }

        /// <summary>
        /// Deletes DataStore's file, so that the settings and the high scores start empty.
        /// </summary>
        public static void ClearData()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                store.DeleteFile("mydata.txt");
            }
        }

        public int Status
        {
            get { return Get<int>(this.Game, "mGameStatus"); }
        }

        public Actor[] Actors
        {
            get { return Get<Actor[]>(this.Game, "mActor"); }
        }

        public Barrier[] Barriers
        {
            get { return Get<Barrier[]>(this.Game, "mBarrier"); }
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

        public void Back()
        {
            this.Host.PressBack();
            this.Frames(1);
        }

        /// <summary>
        /// Taps Play on the title screen.
        /// </summary>
        public void StartLevel()
        {
            this.Tap(400, 360);
        }

        /// <summary>
        /// Waits for a running cockroach that is on the screen, below the toggles and clear of the
        /// leaves, and taps it. For the last squash of a level the other bugs leave play first, as
        /// escaped, so that none ends the level again.
        /// </summary>
        public Actor Squash(bool last = false)
        {
            for (int frame = 0; frame < 300; frame++)
            {
                foreach (Actor actor in this.Actors)
                {
                    int x = Get<int>(actor, "mActorX");
                    int y = Get<int>(actor, "mActorY");
                    if (Get<int>(actor, "mActorStatus") == 1 && Get<int>(actor, "mActorType") != 3 && x > 0 && x < 800 && y > 100 && y < 480 && !this.UnderLeaf(x, y))
                    {
                        foreach (Actor other in this.Actors)
                        {
                            if (last && other != actor && Get<int>(other, "mActorStatus") != 2)
                            {
                                Set(other, "mActorStatus", 3);
                            }
                        }
                        this.Tap(x, y);
                        return actor;
                    }
                }
                this.Frames(1);
            }
            throw new InvalidOperationException("no cockroach to squash");
        }

        /// <summary>
        /// Ends the level with the next squash: the kills and escapes so far are set one short of
        /// the level's count.
        /// </summary>
        public void FinishLevel(int killed)
        {
            this.Game.mDeaders = killed - 1;
            this.Game.mWiners = this.Game.mLevelCount[this.Game.mLevel] - killed;
            this.Squash(true);
            this.Frames(30);
        }

        /// <summary>
        /// The game window losing or regaining focus, as MonoGame reports it.
        /// </summary>
        public void SetActive(bool active)
        {
            object platform = Get<object>(this.Game, "Platform");
            platform.GetType().GetProperty("IsActive").SetValue(platform, active);
        }

        public bool Exiting
        {
            get { return Get<int>(Get<object>(this.Game, "Platform"), "_isExiting") > 0; }
        }

        public static string Output(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        private bool UnderLeaf(int x, int y)
        {
            foreach (Barrier barrier in this.Barriers)
            {
                if (new Rectangle(barrier.mBarrierX - 70, barrier.mBarrierY - 70, 140, 140).Contains(x, y))
                {
                    return true;
                }
            }
            return false;
        }

        public static T Get<T>(object owner, string field)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (info != null)
                {
                    return (T)info.GetValue(owner);
                }
            }
            throw new MissingFieldException(field);
        }

        public static void Set(object owner, string field, object value)
        {
            owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(owner, value);
        }
    }
}
