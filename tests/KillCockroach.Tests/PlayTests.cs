/*
 * Plays the game end to end, one Fact per player action. Each test builds a fresh Phone, which
 * clears the saved data, seeds the game's random source and runs the first frame. The test then
 * taps screen points, presses Back or switches window focus, and reads the game's private fields
 * by reflection. Tap runs one frame for the press and one for the release, so each asserted state
 * is the one left after both frames. The tapped points fall inside the rectangles the first test
 * checks, or on the result, pause and toggle buttons whose effect the later asserts confirm.
 */
using System.Linq;
using KillCockroach;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace KillCockroach.Tests
{
    /// <summary>
    /// One test for each thing a player does, each driving the game through the phone stand-in.
    /// </summary>
    public class PlayTests
    {
        [Fact]
        public void StartShowsTheTitleWithItsBugsAndButtons()
        {
            Phone phone = new Phone();
            Assert.Equal(0, phone.Status);
            Assert.Equal(2, Phone.Get<Actor[]>(phone.Game, "mTitleActor").Length);
            // Play spans x 280 to 520 and y 320 to 400, so StartLevel's tap at (400, 360) lands
            // inside it; the Scores tap at (50, 440) and the About tap at (750, 440) land in the
            // other two squares.
            Assert.Equal(new Rectangle(280, 320, 240, 80), Phone.Get<Rectangle>(phone.Game, "mTitleBtnRect"));
            Assert.Equal(new Rectangle(20, 410, 60, 60), Phone.Get<Rectangle>(phone.Game, "mScoreBtnRect"));
            Assert.Equal(new Rectangle(720, 410, 60, 60), Phone.Get<Rectangle>(phone.Game, "mAboutBtnRect"));
        }

        [Fact]
        public void PlayStartsLevelZeroAndATappedCockroachDiesAndScores()
        {
            Phone phone = new Phone();
            phone.StartLevel();
            Assert.Equal(1, phone.Status);
            Assert.Equal(0, phone.Game.mLevel);
            // Level 0 holds 100 actors, the same count at which RuleTests sees the release stop.
            Assert.Equal(100, phone.Actors.Length);

            Actor target = phone.Squash();

            Assert.Equal(2, Phone.Get<int>(target, "mActorStatus"));
            Actor[] dead = phone.Actors.Where(actor => Phone.Get<int>(actor, "mActorStatus") == 2).ToArray();
            // Counted over every dead actor rather than the target alone, so mDeaders and mScore
            // must agree with the whole array and not with a single kill.
            Assert.Equal(dead.Length, phone.Game.mDeaders);
            Assert.Equal(dead.Sum(actor => Phone.Get<int>(actor, "mActorscore")), phone.Game.mScore);
            Assert.True(phone.Game.mScore > 0);
        }

        [Fact]
        public void ADraggedLeafMovesAndHidesABugThatRunsUnderIt()
        {
            Phone phone = new Phone();
            phone.StartLevel();
            Barrier leaf = phone.Barriers[0];
            int x = leaf.mBarrierX;
            int y = leaf.mBarrierY;
            // Press, move and release each get a frame, so the game sees a drag of (+20, +10), and
            // the leaf follows by the same offset.
            phone.Host.Touch(TouchLocationState.Pressed, new Vector2(x, y));
            phone.Frames(1);
            phone.Host.Touch(TouchLocationState.Moved, new Vector2(x + 20, y + 10));
            phone.Frames(1);
            phone.Host.Touch(TouchLocationState.Released, new Vector2(x + 20, y + 10));
            phone.Frames(1);
            Assert.Equal(x + 20, leaf.mBarrierX);
            Assert.Equal(y + 10, leaf.mBarrierY);

            // A running bug put at the leaf's middle: the tap on it is taken by the leaf, and the bug
            // hides for a while.
            Actor bug = phone.Actors.First(actor => Phone.Get<int>(actor, "mActorStatus") == 0);
            // Status 0 is the state before release; forcing status 1 and the leaf's centre puts a
            // running bug under the leaf without waiting for one.
            Phone.Set(bug, "mActorStatus", 1);
            Phone.Set(bug, "mActorX", leaf.mBarrierX);
            Phone.Set(bug, "mActorY", leaf.mBarrierY);
            phone.Tap(leaf.mBarrierX, leaf.mBarrierY);
            Assert.Equal(5, Phone.Get<int>(bug, "mActorStatus"));
            Assert.Equal(0, phone.Game.mDeaders);
            // Tap has already run two frames; 55 more pass the 50 ProcessStatus calls after which
            // RuleTests sees a hidden bug come out.
            phone.Frames(55);
            Assert.NotEqual(5, Phone.Get<int>(bug, "mActorStatus"));
        }

        [Fact]
        public void TheResultScreenCountsAndOffersNextReplayOrMenu()
        {
            Phone phone = new Phone();
            phone.StartLevel();
            // At level 0, a result with 90 kills leaves mReplay false, so the button at (680, 410)
            // acts as Next.
            phone.FinishLevel(90);
            Assert.Equal(2, phone.Status);
            Assert.Equal("Killed:   " + phone.Game.mkillBugCount, Phone.Get<string>(phone.Game, "mKilled"));
            Assert.Equal("Escaped:   " + (phone.Game.mBugCount - phone.Game.mkillBugCount), Phone.Get<string>(phone.Game, "mEscaped"));
            Assert.Equal("Score:   " + phone.Game.mScore, Phone.Get<string>(phone.Game, "mScorestr"));
            Assert.False(Phone.Get<bool>(phone.Game, "mReplay"));

            // Next starts level 1, whose score a replay rolls back to, and opens no banner link.
            Assert.DoesNotContain("browse", Phone.Output(() => phone.Tap(680, 410)));
            Assert.Equal(1, phone.Status);
            Assert.Equal(1, phone.Game.mLevel);
            // Read after Next has started level 1, so this is the score the level began with.
            int levelStart = phone.Game.mScore;
            phone.FinishLevel(54);
            // With 54 kills on level 1, mReplay turns true, and the same button now restarts level
            // 1 and puts mScore back to levelStart.
            Assert.True(Phone.Get<bool>(phone.Game, "mReplay"));
            Assert.NotEqual(levelStart, phone.Game.mScore);
            phone.Tap(680, 410);
            Assert.Equal(1, phone.Game.mLevel);
            Assert.Equal(levelStart, phone.Game.mScore);

            // Menu goes to the title and keeps the score in the list.
            phone.FinishLevel(150);
            int score = phone.Game.mScore;
            // (120, 410) is the Menu button; ScoreList0 holds the top entry, and the list was
            // cleared, so this score becomes the best.
            phone.Tap(120, 410);
            Assert.Equal(0, phone.Status);
            Assert.Equal(score.ToString(), new DataStore().GetValue("ScoreList0"));

            // Replay after the last level plays it again, and Menu adds nothing to the list that
            // its result has saved.
            phone.Game.mLevel = 2;
            phone.Game.startGame();
            phone.FinishLevel(130);
            phone.Tap(680, 410);
            Assert.Equal(1, phone.Status);
            Assert.Equal(3, phone.Game.mLevel);
            phone.FinishLevel(250);
            // Cloned because mScoreList is the game's own array; the comparison shows Menu adds no
            // entry once level 3's SetWin has already written the list, as RuleTests checks.
            int[] list = (int[])Phone.Get<int[]>(phone.Game, "mScoreList").Clone();
            phone.Tap(120, 410);
            Assert.Equal(list, Phone.Get<int[]>(phone.Game, "mScoreList"));
        }

        [Fact]
        public void ScoresShowTheListAndBackClosesIt()
        {
            Phone phone = new Phone();
            // (50, 440) hits the Scores square; Back then closes the list instead of quitting,
            // which Exiting confirms.
            phone.Tap(50, 440);
            Assert.True(Phone.Get<bool>(phone.Game, "mScoreIsShowing"));
            phone.Back();
            Assert.False(Phone.Get<bool>(phone.Game, "mScoreIsShowing"));
            Assert.False(phone.Exiting);
        }

        [Fact]
        public void AboutOpensTheMessageBox()
        {
            Phone phone = new Phone();
            // Guide prints the box's title and text to the console, so the captured output is how
            // the test sees the box open.
            string output = Phone.Output(() => phone.Tap(750, 440));
            Assert.Contains(Stringresource.about, output);
            Assert.Contains(Stringresource.aboutcontent, output);
        }

        [Fact]
        public void TheTogglesSwitchAndAreKeptAndASquashVibrates()
        {
            Phone phone = new Phone();
            phone.StartLevel();
            // Both toggles start off while the cleared data file holds no saved values.
            Assert.False(phone.Game.mSoundOn);
            Assert.False(phone.Game.mVibratorOn);
            // (670, 50) switches sound and (750, 50) switches vibration; each change is written at
            // once and read back through a new DataStore.
            phone.Tap(670, 50);
            phone.Tap(750, 50);
            Assert.True(phone.Game.mSoundOn);
            Assert.True(phone.Game.mVibratorOn);
            Assert.Equal("true", new DataStore().GetValue("SoundOn"));
            Assert.Equal("true", new DataStore().GetValue("VibratorOn"));

            // VibrateController prints the duration it would run; Squash only taps bugs below y
            // 100, so its tap stays clear of these toggles.
            Assert.Contains("vibrate 100 ms", Phone.Output(() => phone.Squash()));

            phone.Tap(750, 50);
            Assert.Equal("false", new DataStore().GetValue("VibratorOn"));
            Assert.DoesNotContain("vibrate", Phone.Output(() => phone.Squash()));
        }

        [Fact]
        public void BackPausesResumesIsIgnoredOnTheResultAndQuitsFromTheTitle()
        {
            Phone phone = new Phone();
            phone.StartLevel();
            // PressBack holds the key until the frame's Draw, so each Back call is seen by one
            // Update.
            phone.Back();
            Assert.Equal(3, phone.Status);
            phone.Back();
            Assert.Equal(1, phone.Status);
            phone.Back();
            // On the pause screen, (400, 180) resumes to status 1.
            phone.Tap(400, 180);
            Assert.Equal(1, phone.Status);
            phone.FinishLevel(100);
            // On the result screen Back changes nothing, and the status stays 2.
            phone.Back();
            Assert.Equal(2, phone.Status);
            phone.Tap(680, 410);
            phone.Back();
            // After pausing again, (400, 300) returns to the title, where Back starts MonoGame's
            // exit, seen through the platform's _isExiting flag.
            phone.Tap(400, 300);
            Assert.Equal(0, phone.Status);
            Assert.False(phone.Exiting);
            phone.Back();
            Assert.True(phone.Exiting);
        }

        [Fact]
        public void LeavingAndComingBackBringsARunningLevelBackPaused()
        {
            Phone phone = new Phone();
            phone.StartLevel();
            phone.Frames(40);
            Actor[] before = phone.Actors;
            int score = phone.Game.mScore;

            // SetActive flips MonoGame's IsActive, which raises the game's Deactivated and
            // Activated; PhoneHost passes these to PhoneApplicationService, whose State dictionary
            // carries the level across.
            phone.SetActive(false);
            phone.SetActive(true);

            Assert.Equal(3, phone.Status);
            // The actor array is rebuilt from State, so it is a new array, yet each actor's status
            // and position match the old ones index by index.
            Assert.NotSame(before, phone.Actors);
            for (int i = 0; i < before.Length; i++)
            {
                Assert.Equal(Phone.Get<int>(before[i], "mActorStatus"), Phone.Get<int>(phone.Actors[i], "mActorStatus"));
                Assert.Equal(Phone.Get<int>(before[i], "mActorX"), Phone.Get<int>(phone.Actors[i], "mActorX"));
                Assert.Equal(Phone.Get<int>(before[i], "mActorY"), Phone.Get<int>(phone.Actors[i], "mActorY"));
            }
            Assert.Equal(score, phone.Game.mScore);
            // Keys carry the actor index, so mActorX99 belongs to the last of level 0's 100
            // actors.
            Assert.True(PhoneApplicationService.Current.State.ContainsKey("mActorX99"));

            // A result screen comes back as it was.
            phone.Back();
            // The Back just above resumes the level left paused by the return, so it can be
            // finished.
            phone.FinishLevel(90);
            string killed = Phone.Get<string>(phone.Game, "mKilled");
            phone.SetActive(false);
            phone.SetActive(true);
            Assert.Equal(2, phone.Status);
            Assert.Equal(killed, Phone.Get<string>(phone.Game, "mKilled"));
        }

        [Fact]
        public void TheBannerTapOpensItsLinkAndTheCloseIconHidesIt()
        {
            Phone phone = new Phone();
            phone.StartLevel();
            // The banner covers (400, 440) while a level runs; tapping it prints the link that
            // SomaAd's GetAd set.
            Assert.Contains("browse http://localhost/", Phone.Output(() => phone.Tap(400, 440)));
            Assert.True(Phone.Get<bool>(phone.Game, "m_isShowAd"));
            // (760, 455) is the close icon: it hides the banner without opening the link, and
            // later taps on the banner's place open nothing.
            Assert.DoesNotContain("browse", Phone.Output(() => phone.Tap(760, 455)));
            Assert.False(Phone.Get<bool>(phone.Game, "m_isShowAd"));
            Assert.DoesNotContain("browse", Phone.Output(() => phone.Tap(400, 440)));
        }
    }
}
