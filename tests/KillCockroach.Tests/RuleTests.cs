/*
 * Checks single rules of play by calling Game1, Actor, Barrier and DataStore members directly,
 * after a Phone has built the game. Running and Leaf place a bug or a leaf at a known point, so
 * hit squares, drags and counters can be traced in exact pixels and calls. Where play would count
 * frames, these tests count ProcessStatus calls.
 */
using System;
using KillCockroach;
using Xunit;

namespace KillCockroach.Tests
{
    /// <summary>
    /// The rules that play rests on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void DataStoreGivesNullForAMissingFileOrKeyAndReplacesOnlyTheKeySet()
        {
            // ClearData deletes the file, so the first read finds no file at all.
            Phone.ClearData();
            DataStore data = new DataStore();
            Assert.Null(data.GetValue("SoundOn"));
            data.SetValue("SoundOn", "true");
            data.SetValue("ScoreList1", "120");
            data.SetValue("SoundOn", "false");
            Assert.Equal("false", data.GetValue("SoundOn"));
            Assert.Equal("120", data.GetValue("ScoreList1"));
            Assert.Null(data.GetValue("VibratorOn"));
        }

        [Fact]
        public void AScoreGoesIntoTheTopTenInOrderAndTheTenthFallsOff()
        {
            Phone phone = new Phone();
            int[] list = Phone.Get<int[]>(phone.Game, "mScoreList");
            // Written into the game's own array, so setScoreList changes it in place.
            new int[] { 90, 80, 70, 60, 50, 40, 30, 20, 10, 5 }.CopyTo(list, 0);
            phone.Game.mScore = 85;
            phone.Game.setScoreList();
            // 85 goes in after 90, every entry from 80 down moves one place, and 5 drops off the
            // end; the keys are zero-based, so ScoreList1 is 85 and ScoreList9 is 10.
            Assert.Equal(new int[] { 90, 85, 80, 70, 60, 50, 40, 30, 20, 10 }, list);
            Assert.Equal("85", new DataStore().GetValue("ScoreList1"));
            Assert.Equal("10", new DataStore().GetValue("ScoreList9"));
        }

        [Fact]
        public void SetWinTruncatesTheHitRateAndSavesTheListOnlyAfterTheLastLevel()
        {
            Phone phone = new Phone();
            phone.Game.mkillBugCount = 37;
            phone.Game.mBugCount = 45;
            phone.Game.mScore = 500;
            phone.Game.mLevel = 2;
            phone.Game.SetWin();
            // 37 of 45 is 82.2 percent, shown as 82.
            Assert.Equal("Accuracy:   82%", Phone.Get<string>(phone.Game, "mHitrate"));
            // At level 2 the list is left untouched; at level 3 the score of 500 enters at the
            // top.
            Assert.Equal(0, Phone.Get<int[]>(phone.Game, "mScoreList")[0]);
            phone.Game.mLevel = 3;
            phone.Game.SetWin();
            Assert.Equal(500, Phone.Get<int[]>(phone.Game, "mScoreList")[0]);
        }

        [Fact]
        public void TheReleaseStopsAtTheLevelCountAndHoldsWhilePaused()
        {
            Phone phone = new Phone();
            phone.StartLevel();
            // Frames run until the first release, capped at 100 so the loop always ends.
            for (int frame = 0; phone.Game.mActived == 0 && frame < 100; frame++)
            {
                phone.Frames(1);
            }
            phone.Back();
            // While the level is paused, mLastActived stays put for ten frames.
            int released = phone.Game.mLastActived;
            phone.Frames(10);
            Assert.Equal(released, phone.Game.mLastActived);

            phone.Back();
            // With 99 released and level 0's 100 actors, 60 more frames raise the count to 100 and
            // no further.
            phone.Game.mLastActived = 99;
            phone.Frames(60);
            Assert.Equal(100, phone.Game.mLastActived);
        }

        [Fact]
        public void ATapInsideTheHitSquareKillsAndACockroachScoresTenTimesItsSpeed()
        {
            Phone phone = new Phone();
            Actor bug = Running(phone, false);
            // The bug is at (400, 240): a tap 55 pixels to the right misses and leaves it running,
            // while 54 right and 48 down kills it, so the hit square's edge in x lies between 54
            // and 55.
            bug.DealTapEvent(455, 240);
            Assert.Equal(1, Phone.Get<int>(bug, "mActorStatus"));
            bug.DealTapEvent(454, 288);
            Assert.Equal(2, Phone.Get<int>(bug, "mActorStatus"));
            // With a single kill, mScore is that bug's points alone.
            Assert.Equal(10 * Phone.Get<int>(bug, "mActorSpeed"), phone.Game.mScore);
            Assert.Equal(1, phone.Game.mkillBugCount);
        }

        [Fact]
        public void AnAntCostsItsScoreAndCountsApart()
        {
            Phone phone = new Phone();
            Actor ant = Running(phone, true);
            // A tap at the ant's own position kills it and subtracts ten times its speed, while
            // mkillBugCount stays 0.
            ant.DealTapEvent(400, 240);
            Assert.Equal(-10 * Phone.Get<int>(ant, "mActorSpeed"), phone.Game.mScore);
            Assert.Equal(1, phone.Game.mkillAntCount);
            Assert.Equal(0, phone.Game.mkillBugCount);
        }

        [Fact]
        public void KillsAndEscapesTogetherEndTheLevel()
        {
            Phone phone = new Phone();
            Actor bug = Running(phone, false);
            // 60 kills and 38 escapes make 98; moving the bug to x 900, past the 800-pixel-wide
            // screen, makes it escape as the 99th, and the game status stays 0. The next kill
            // makes 100 and ends the level with status 2.
            phone.Game.mDeaders = 60;
            phone.Game.mWiners = 38;
            Phone.Set(bug, "mActorX", 900);
            bug.ProcessStatus(0);
            Assert.Equal(3, Phone.Get<int>(bug, "mActorStatus"));
            Assert.Equal(0, Phone.Get<int>(phone.Game, "mGameStatus"));
            Actor other = Running(phone, false);
            other.DealTapEvent(400, 240);
            Assert.Equal(2, Phone.Get<int>(phone.Game, "mGameStatus"));
        }

        [Fact]
        public void ALeafIsGrabbedMovedAndLetGo()
        {
            Phone phone = new Phone();
            Barrier leaf = Leaf(phone);
            // Near the rim the leaf is grabbed but the tap is not taken.
            Assert.False(leaf.CheckTapEvent(145, 145));
            // At 25 pixels from the centre, the tap is taken.
            Assert.True(leaf.CheckTapEvent(175, 175));
            // Grabbed at (175, 175), a move to (185, 195) shifts the leaf by the same (+10, +20),
            // to (210, 220).
            leaf.Move(185, 195);
            Assert.Equal(210, leaf.mBarrierX);
            Assert.Equal(220, leaf.mBarrierY);
            // A finger outside the grab square does not drag it.
            leaf.Move(400, 400);
            Assert.Equal(210, leaf.mBarrierX);
            // Clean at the finger's last point lets go, so the following move leaves the leaf at
            // 210.
            leaf.Clean(185, 195);
            leaf.Move(190, 200);
            Assert.Equal(210, leaf.mBarrierX);
        }

        [Fact]
        public void AHiddenBugComesOutAfterItsCountAndHidesOnlyOnce()
        {
            Phone phone = new Phone();
            Barrier leaf = Leaf(phone);
            Actor bug = Running(phone, false);
            leaf.addActorList(bug);
            // addActorList hides a running bug at once.
            Assert.Equal(5, Phone.Get<int>(bug, "mActorStatus"));
            for (int i = 0; i < 49; i++)
            {
                bug.ProcessStatus(0);
            }
            // After 49 calls the bug is still hidden, and this second addActorList does not
            // restart its count, since one more call brings it out.
            leaf.addActorList(bug);
            Assert.Equal(5, Phone.Get<int>(bug, "mActorStatus"));
            bug.ProcessStatus(0);
            // Once the bug is out, addActorList leaves it running, so a bug hides only once.
            leaf.addActorList(bug);
            Assert.Equal(1, Phone.Get<int>(bug, "mActorStatus"));
            leaf.addActorList(bug);
            Assert.Equal(1, Phone.Get<int>(bug, "mActorStatus"));
        }

        /// <summary>
        /// A cockroach or an ant running at (400, 240) in level 0, released as ProcessMain releases it.
        /// </summary>
        private static Actor Running(Phone phone, bool ant)
        {
            phone.Game.mLevel = 0;
            Actor actor = new Actor(phone.Game);
            // init draws the actor's type, so it is repeated until whether the type is 3, the ant,
            // matches the request.
            do
            {
                actor.init(400, 240);
            }
            while ((Phone.Get<int>(actor, "mActorType") == 3) != ant);
            // With mActived 1 and mLastActived 0, the next ProcessStatus puts this actor into
            // play, and the tests then expect status 1.
            phone.Game.mActived = 1;
            phone.Game.mLastActived = 0;
            actor.ProcessStatus(0);
            return actor;
        }

        private static Barrier Leaf(Phone phone)
        {
            Barrier leaf = new Barrier(phone.Game);
            leaf.init();
            // Placed at (200, 200) so the grab and move offsets read as plain numbers.
            leaf.mBarrierX = 200;
            leaf.mBarrierY = 200;
            return leaf;
        }
    }
}
