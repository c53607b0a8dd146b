/*
 * Runs a touch game on an 800x480 landscape screen through the XNA Update and Draw loop: actors
 * start at a hole drawn in the centre, are released a few at a time, and the player taps or drags
 * barriers over them across four levels. Update handles the Back button, raw touches through
 * TouchEvent, the release schedule in ProcessMain and a downloaded ad banner. Draw advances each
 * actor, links actors to the barriers they overlap and layers background, actors, barriers and
 * overlays. mGameStatus selects the branch in Update, Draw and TouchEvent, moving from title to
 * running level to result screen, with pause in between. Counters, the sound and vibration
 * settings and a ten-entry high-score list are shared fields. The settings and the list are kept
 * in a DataStore, and a running level survives suspension through the phone's application state.
 */
using Microsoft.Devices;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using SOMAWP7;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;

namespace KillCockroach
{
    /// <summary>
    /// Main game class for an 800x480 landscape screen. mGameStatus holds one of the STATUS_
    /// constants: title, running, level result or paused.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        private const int STATUS_TITLE = 0;

        private const int STATUS_GAME = 1;

        private const int STATUS_WIN = 2;

        private const int STATUS_PAUSE = 3;

        public const int SOUND_PA = 0;

        private GraphicsDeviceManager graphics;

        public ShapeSprite spriteBatch;

        private Texture2D mTitleBG;

        private Texture2D mRunBG;

        private Texture2D mRunHell;

        public Texture2D mBlood;

        public Texture2D[] mXiaoqiangBm = new Texture2D[8];

        public Texture2D[] mLeafBm = new Texture2D[4];

        private Texture2D mStar1;

        private Texture2D mStar2;

        private Texture2D mMenuBut;

        private Texture2D mNextBut;

        private Texture2D mButShort1;

        private Texture2D mButShort2;

        private Texture2D mButBig;

        private Texture2D mButBig1;

        private Texture2D mButBig2;

        private Texture2D mResumeBtn;

        private Texture2D mMenuBtn;

        private Texture2D mAboutBtn;

        private Texture2D mScoreBtn;

        private Texture2D mReplayBtn;

        private Texture2D mSoundonBm;

        private Texture2D mSoundoffBm;

        private Texture2D mVonBm;

        private Texture2D mVoffBm;

        private Texture2D mVBm;

        private Texture2D mSoundBm;

        private Actor[] mActor;

        private Barrier[] mBarrier;

        private Actor[] mTitleActor;

        public bool mSoundOn = true;

        public bool mVibratorOn = true;

        public int mWiners;

        /// <summary>
        /// Killed actors of the current level; DrawWin turns it into the star rating.
        /// </summary>
        public int mDeaders;

        /// <summary>
        /// Actors to release in the current frame, 0 to 2, set by ProcessMain and added to
        /// mLastActived in Draw.
        /// </summary>
        public int mActived;

        public int mLastActived;

        public int mScore;

        /// <summary>
        /// Score at the start of the current level; a replay puts mScore back to it, so points from
        /// a failed attempt are dropped.
        /// </summary>
        public int mOldScore;

        private int mGameStatus;

        public int mBugCount;

        public int mkillAntCount;

        public int mkillBugCount;

        private int mBarrierCount;

        /// <summary>
        /// Steps of the result screen's animation: startGame resets it, only DrawWin advances it,
        /// and TouchEvent reads it to hold back the result buttons until step 28.
        /// </summary>
        private int mFrameCount;

        /// <summary>
        /// Actors per level, indexed by mLevel from 0 to 3; the Next handler and SetWin treat 3 as
        /// the last level.
        /// </summary>
        public int[] mLevelCount = new int[] { 100, 150, 200, 250 };

        /// <summary>
        /// -1 before the first level, so the increment in startGame lands on 0.
        /// </summary>
        public int mLevel = -1;

        /// <summary>
        /// Set while the result screen offers Replay instead of Next; startGame then repeats the
        /// level rather than advancing.
        /// </summary>
        private bool mReplay;

        private Rectangle mTitleBtnRect;

        private Rectangle mMenuBtnRect;

        private Rectangle mNextBtnRect;

        private Rectangle mAboutBtnRect;

        private Rectangle mScoreBtnRect;

        private bool mTBtnPressed;

        private bool mMenuBtnPressed;

        private bool mNextBtnPressed;

        private bool mResumeBtnPressed;

        private bool mMainBtnPressed;

        private bool mAboutBtnPressed;

        private bool mScoreBtnPressed;

        /// <summary>
        /// While true the title screen shows the high-score list in place of its buttons, and Back
        /// closes the list instead of exiting.
        /// </summary>
        private bool mScoreIsShowing;

        private Rectangle mResumeBtnRect;

        private Rectangle mMainBtnRect;

        private Rectangle mSoundBtnRect;

        private Rectangle mVibBtnRect;
        public SoundEffect m_BeatSound;
        public SpriteFont mFont;

        private string mKilled = "";

        private string mScorestr = "";

        private string mEscaped = "";

        private string mHitrate = "";

        private string mAntsstr = "";

        private string mMenuStr = "";

        private string mNextStr = "";

        private string mReplayStr = "";

        private string mPlayStr = "";

        private string mResumeStr = "";

        private string mScoreMenuStr = "";

        private string mAboutStr = "";

        /// <summary>
        /// Top ten scores in descending order, loaded and saved under the keys ScoreList0 to
        /// ScoreList9.
        /// </summary>
        private int[] mScoreList = new int[10];

        public Random mRd = new Random();

        private SomaAd somaAd;
        private Texture2D textureSomaAd;
        private Texture2D closeSomaAd;
        private DataStore dataStore;
        private VibrateController vc;
        private string m_adUri = "";
        /// <summary>
        /// Cleared by the close icon; this hides the banner and stops banner tap handling until the
        /// game starts again.
        /// </summary>
        private bool m_isShowAd = true;
        private Vector2 somaAdPosition = new Vector2(0, 800 - 80);
        private Vector2 somaAdSize = new Vector2(480, 80);
        /// <summary>
        /// Name of the ad image already turned into textureSomaAd, so each new image is read only
        /// once.
        /// </summary>
        private string currentAdImageFileName = "";

        public Game1()
        {
            this.graphics = new GraphicsDeviceManager(this);
            this.graphics.IsFullScreen = true;
            base.Content.RootDirectory = "Content";
            // 999999 ticks is just under 0.1 s, so Update runs about ten times a second; the step
            // counts in DrawWin and the release odds in ProcessMain are counted in these steps.
            base.TargetElapsedTime = TimeSpan.FromTicks(999999L);
            base.InactiveSleepTime = TimeSpan.FromSeconds(1);
            // These handlers save and restore a running level when the phone suspends the app.
            PhoneApplicationService.Current.Deactivated += this.GameDeactivated;
            PhoneApplicationService.Current.Activated += this.GameActivated;
        }

        /// <summary>
        /// Tombstoning save. The status is always written. Level data is written only while a
        /// level is running, paused or showing its result, where mLevel is 0-3 and mActor holds
        /// mLevelCount[mLevel] entries. Each key here must match its read in GameActivated.
        /// </summary>
        private void GameDeactivated(object sender, DeactivatedEventArgs e)
        {
            PhoneApplicationService.Current.State["mGameStatus"] = this.mGameStatus;
            if (this.mGameStatus == STATUS_GAME || this.mGameStatus == STATUS_WIN || this.mGameStatus == STATUS_PAUSE)
            {
                PhoneApplicationService.Current.State["mLevel"] = this.mLevel;
                PhoneApplicationService.Current.State["mFrameCount"] = this.mFrameCount;
                PhoneApplicationService.Current.State["mBugCount"] = this.mBugCount;
                PhoneApplicationService.Current.State["mkillAntCount"] = this.mkillAntCount;
                PhoneApplicationService.Current.State["mkillBugCount"] = this.mkillBugCount;
                PhoneApplicationService.Current.State["mScore"] = this.mScore;
                PhoneApplicationService.Current.State["mOldScore"] = this.mOldScore;
                PhoneApplicationService.Current.State["mBarrierCount"] = this.mBarrierCount;
                PhoneApplicationService.Current.State["mWiners"] = this.mWiners;
                PhoneApplicationService.Current.State["mDeaders"] = this.mDeaders;
                PhoneApplicationService.Current.State["mActived"] = this.mActived;
                PhoneApplicationService.Current.State["mLastActived"] = this.mLastActived;
                // Each actor is stored under its index, which GameActivated reads back in the same
                // order.
                for (int i = 0; i < this.mLevelCount[this.mLevel]; i++)
                {
                    this.mActor[i].saveState(PhoneApplicationService.Current, i);
                }
                for (int j = 0; j < this.mBarrierCount; j++)
                {
                    this.mBarrier[j].saveState(PhoneApplicationService.Current, j);
                }
            }
        }

        /// <summary>
        /// Restores what GameDeactivated wrote, reading the same keys in the same shape. Counts
        /// come first because mLevel sizes mActor and mBarrierCount sizes mBarrier. Actors and
        /// barriers are then built as new objects that fill themselves from their index. The (int)
        /// casts expect the boxed ints that the save stored.
        /// </summary>
        private void GameActivated(object sender, ActivatedEventArgs e)
        {
            if (PhoneApplicationService.Current.State.ContainsKey("mGameStatus"))
            {
                this.mGameStatus = (int)PhoneApplicationService.Current.State["mGameStatus"];
                if (this.mGameStatus == STATUS_GAME || this.mGameStatus == STATUS_WIN || this.mGameStatus == STATUS_PAUSE)
                {
                    this.mLevel = (int)PhoneApplicationService.Current.State["mLevel"];
                    this.mFrameCount = (int)PhoneApplicationService.Current.State["mFrameCount"];
                    this.mBugCount = (int)PhoneApplicationService.Current.State["mBugCount"];
                    this.mkillAntCount = (int)PhoneApplicationService.Current.State["mkillAntCount"];
                    this.mkillBugCount = (int)PhoneApplicationService.Current.State["mkillBugCount"];
                    this.mScore = (int)PhoneApplicationService.Current.State["mScore"];
                    this.mOldScore = (int)PhoneApplicationService.Current.State["mOldScore"];
                    this.mBarrierCount = (int)PhoneApplicationService.Current.State["mBarrierCount"];
                    this.mWiners = (int)PhoneApplicationService.Current.State["mWiners"];
                    this.mDeaders = (int)PhoneApplicationService.Current.State["mDeaders"];
                    this.mActived = (int)PhoneApplicationService.Current.State["mActived"];
                    this.mLastActived = (int)PhoneApplicationService.Current.State["mLastActived"];
                    this.mActor = new Actor[this.mLevelCount[this.mLevel]];
                    for (int i = 0; i < this.mLevelCount[this.mLevel]; i++)
                    {
                        this.mActor[i] = new Actor(this);
                        this.mActor[i].restoreState(PhoneApplicationService.Current, i);
                    }
                    this.mBarrier = new Barrier[this.mBarrierCount];
                    for (int j = 0; j < this.mBarrierCount; j++)
                    {
                        this.mBarrier[j] = new Barrier(this);
                        this.mBarrier[j].restoreState(PhoneApplicationService.Current, j);
                    }
                    // A level that was running comes back paused, so the player continues it with
                    // Resume or Back.
                    if (this.mGameStatus == STATUS_GAME)
                    {
                        this.mGameStatus = STATUS_PAUSE;
                        return;
                    }
                    // A result screen restored after the process was ended goes back through SetWin,
                    // which rebuilds the result text from the restored counters. A preserved
                    // instance still holds its text, and its score list. mFrameCount was restored
                    // as well, so the result animation resumes at the step it had reached.
                    if (this.mGameStatus == STATUS_WIN && !e.IsApplicationInstancePreserved)
                    {
                        this.SetWin();
                    }
                }
            }
        }
        protected override void Initialize()
        {
            // The ad is requested before base.Initialize, which calls LoadContent; Update later
            // checks the request through Status and ImageOK and turns the image into a texture.
            this.somaAd = new SomaAd();
            this.somaAd.Adspace = 0;
            this.somaAd.Pub = 0;
            this.somaAd.AdSpaceHeight = 80;
            this.somaAd.AdSpaceWidth = 480;
            this.somaAd.GetAd();
            base.Initialize();
        }

        /// <summary>
        /// Loads every texture, sound and font, builds the two title actors, lays out the button
        /// rectangles from texture sizes, and reads the saved settings and score list. Draw and
        /// TouchEvent use all of these fields, so this must have run first.
        /// </summary>
        protected override void LoadContent()
        {
            this.dataStore = new DataStore();
            this.spriteBatch = new ShapeSprite(base.GraphicsDevice);
            this.mTitleActor = new Actor[2];
            this.mRunBG = base.Content.Load<Texture2D>("bgtile");
            this.mRunHell = base.Content.Load<Texture2D>("hell");
            this.mBlood = base.Content.Load<Texture2D>("blood");
            this.mXiaoqiangBm[0] = base.Content.Load<Texture2D>("xiaoqiang00");
            this.mXiaoqiangBm[1] = base.Content.Load<Texture2D>("xiaoqiang01");
            this.mXiaoqiangBm[2] = base.Content.Load<Texture2D>("xiaoqiang10");
            this.mXiaoqiangBm[3] = base.Content.Load<Texture2D>("xiaoqiang11");
            this.mXiaoqiangBm[4] = base.Content.Load<Texture2D>("xiaoqiang20");
            this.mXiaoqiangBm[5] = base.Content.Load<Texture2D>("xiaoqiang21");
            // Slots 6 and 7 hold the two ant frames, after six frames of the other family.
            this.mXiaoqiangBm[6] = base.Content.Load<Texture2D>("ant00");
            this.mXiaoqiangBm[7] = base.Content.Load<Texture2D>("ant01");
            this.mLeafBm[0] = base.Content.Load<Texture2D>("left1");
            this.mLeafBm[1] = base.Content.Load<Texture2D>("left2");
            this.mLeafBm[2] = base.Content.Load<Texture2D>("left3");
            this.mLeafBm[3] = base.Content.Load<Texture2D>("cacocola");
            this.mTitleBG = base.Content.Load<Texture2D>("bg");
            this.m_BeatSound = base.Content.Load<SoundEffect>("pa2");
            // Two actors animate behind the title screen; drawTitle advances them with indices 0
            // and 1.
            for (int i = 0; i < 2; i++)
            {
                this.mTitleActor[i] = new Actor(this);
                this.mTitleActor[i].initTitle();
            }
            this.mStar1 = base.Content.Load<Texture2D>("star1big");
            this.mStar2 = base.Content.Load<Texture2D>("star2big");
            this.mButShort1 = base.Content.Load<Texture2D>("button_short_hd");
            this.mButShort2 = base.Content.Load<Texture2D>("button_short_hd2");
            this.mButBig1 = base.Content.Load<Texture2D>("button");
            this.mButBig2 = base.Content.Load<Texture2D>("button2");
            this.mFont = base.Content.Load<SpriteFont>("SpriteFont1");
            this.mScoreBtn = base.Content.Load<Texture2D>("score");
            this.mButBig = base.Content.Load<Texture2D>("play");
            this.mAboutBtn = base.Content.Load<Texture2D>("about");
            this.mResumeBtn = base.Content.Load<Texture2D>("resume");
            this.mMenuBtn = base.Content.Load<Texture2D>("menu");
            this.mReplayBtn = base.Content.Load<Texture2D>("replay");
            this.mNextBut = base.Content.Load<Texture2D>("next");
            this.closeSomaAd = base.Content.Load<Texture2D>("clear");
            this.mMenuBut = this.mButShort1;
            this.mMenuStr = Stringresource.menu;
            this.mNextStr = Stringresource.next;
            this.mReplayStr = Stringresource.replay;
            this.mPlayStr = Stringresource.play;
            this.mResumeStr = Stringresource.resume;
            this.mScoreMenuStr = Stringresource.scoremenu;
            this.mAboutStr = Stringresource.about;
            // The result screen's two buttons share the menu texture's size, and the Next or
            // Replay texture is stretched into the same rectangle. Menu sits 60 px from the left
            // edge and Next ends at x 740, 60 px from the right, both with their bottom edge at y
            // 440.
            int width = this.mMenuBtn.Width;
            int height = this.mMenuBtn.Height;
            this.mMenuBtnRect = new Rectangle(60, 440 - height, width, height);
            this.mNextBtnRect = new Rectangle(740 - width, 440 - height, width, height);
            this.mSoundonBm = base.Content.Load<Texture2D>("sound");
            this.mSoundoffBm = base.Content.Load<Texture2D>("no_sound");
            this.mVonBm = base.Content.Load<Texture2D>("vibration");
            this.mVoffBm = base.Content.Load<Texture2D>("no_vibration");
            // The icons sit in the top right corner: vibration ends 20 px from the right edge and
            // sound lies 20 px to its left. With 48 px icons, vibration spans x 732 to 780 and
            // sound spans x 664 to 712.
            int iconWidth = this.mVonBm.Width;
            int iconHeight = this.mVonBm.Height;
            this.mSoundBtnRect = new Rectangle(800 - 2 * iconWidth - 40, 20, iconWidth, iconHeight);
            this.mVibBtnRect = new Rectangle(800 - iconWidth - 20, 20, iconWidth, iconHeight);
            int buttonWidth = this.mButBig.Width;
            int buttonHeight = this.mButBig.Height;
            int scoreWidth = this.mScoreBtn.Width;
            // Play is centred with its bottom at y 400. Score and about are squares of the score
            // texture's width, 20 px in from each side and ending at y 470. Resume is centred with
            // its bottom at y 220, and the pause menu button starts at y 260, leaving a 40 px gap
            // between them.
            this.mTitleBtnRect = new Rectangle((800 - buttonWidth) / 2, 400 - buttonHeight, buttonWidth, buttonHeight);
            this.mScoreBtnRect = new Rectangle(20, 470 - scoreWidth, scoreWidth, scoreWidth);
            this.mAboutBtnRect = new Rectangle(780 - scoreWidth, 470 - scoreWidth, scoreWidth, scoreWidth);
            this.mResumeBtnRect = new Rectangle((800 - buttonWidth) / 2, 220 - buttonHeight, buttonWidth, buttonHeight);
            this.mMainBtnRect = new Rectangle((800 - buttonWidth) / 2, 260, buttonWidth, buttonHeight);
            // The stored settings replace the true defaults of the field initializers, and the
            // icon textures are chosen to match them.
            this.mSoundOn = Convert.ToBoolean(dataStore.GetValue("SoundOn"));
            this.mVibratorOn = Convert.ToBoolean(dataStore.GetValue("VibratorOn"));
            this.mVBm = this.mVibratorOn ? this.mVonBm : this.mVoffBm;
            this.mSoundBm = this.mSoundOn ? this.mSoundonBm : this.mSoundoffBm;
            getScoreList();
            this.mKilled = Stringresource.killed;
            this.mEscaped = Stringresource.escaped;
            this.mHitrate = Stringresource.accuracy;
            this.mScorestr = Stringresource.score;
            this.mAntsstr = Stringresource.killants;
            // Only taps are queued as gestures. TouchEvent reads raw touch state instead; the
            // gesture queue is read only by the banner code in Update and drained by startGame.
            TouchPanel.EnabledGestures = (GestureType.Tap);
            this.vc = VibrateController.Default;
        }

        /// <summary>
        /// Releases the ad object, the data store and the sprite batch, then stops any running
        /// vibration.
        /// </summary>
        protected override void UnloadContent()
        {
            this.somaAd.Dispose();
            this.dataStore.DataStoreDispose();
            this.spriteBatch.Dispose();
            base.UnloadContent();
            this.vc.Stop();
        }

        /// <summary>
        /// Runs once per step. Back handling comes first and may return early, skipping the rest of
        /// the step; then come touch input, the release schedule for a running level, and the ad
        /// banner's loading and taps. Actor movement is not driven here but in Draw.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // Back toggles between running and paused and does nothing on the result screen. On
            // the title it closes the score list, or exits the game if the list is hidden.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
            {
                if (this.mGameStatus == STATUS_PAUSE)
                {
                    this.mGameStatus = STATUS_GAME;
                    return;
                }
                if (this.mGameStatus == STATUS_GAME)
                {
                    this.mGameStatus = STATUS_PAUSE;
                    return;
                }
                if (this.mGameStatus == STATUS_WIN)
                {
                    return;
                }
                if (this.mGameStatus == STATUS_TITLE)
                {
                    if (this.mScoreIsShowing)
                    {
                        this.mScoreIsShowing = false;
                        return;
                    }
                    base.Exit();
                }
            }
            // TouchEvent may change mGameStatus, for example by starting a level, and the check
            // below sees the new value in the same step.
            this.TouchEvent();
            if (this.mGameStatus == STATUS_GAME)
            {
                this.ProcessMain();
            }
            // A new ad image is read from isolated storage into a texture once per file name, and
            // the ad's link is kept with it. The name is recorded before the read, so if the read
            // throws IsolatedStorageException, the previous texture stays and that name is not
            // tried again.
            if (this.somaAd.Status == "success" && this.somaAd.AdImageFileName != null)
            {
                if (this.somaAd.ImageOK)
                {
                    try
                    {
                        if (this.currentAdImageFileName != this.somaAd.AdImageFileName)
                        {
                            this.currentAdImageFileName = this.somaAd.AdImageFileName;

                            IsolatedStorageFile userStoreForApplication = IsolatedStorageFile.GetUserStoreForApplication();
                            IsolatedStorageFileStream isolatedStorageFileStream = new IsolatedStorageFileStream(this.somaAd.AdImageFileName, FileMode.Open, userStoreForApplication);
                            this.textureSomaAd = Texture2D.FromStream(GraphicsDevice, isolatedStorageFileStream);
                            this.m_adUri = this.somaAd.Uri;
                            isolatedStorageFileStream.Close();
                            isolatedStorageFileStream.Dispose();
                            userStoreForApplication.Dispose();
                        }
                    }
                    catch (IsolatedStorageException)
                    {
                    }
                }
            }
            // Banner taps are read from the gesture queue only while a level runs; in other states
            // gestures stay queued until startGame clears them.
            if (textureSomaAd != null && mGameStatus == STATUS_GAME)
            {
                while (TouchPanel.IsGestureAvailable)
                {
                    GestureSample gesture = TouchPanel.ReadGesture();
                    if (gesture.GestureType == GestureType.Tap)
                    {
                        Vector2 position = gesture.Position;
                        // The banner sits in the bottom right corner at its own texture size, the
                        // same rectangle Draw uses.
                        Rectangle rect = new Rectangle(800 - this.textureSomaAd.Width, 480 - this.textureSomaAd.Height, this.textureSomaAd.Width, this.textureSomaAd.Height);

                        if (rect.Contains((int)position.X, (int)position.Y) &&
                            this.m_adUri.Length > 0 &&
                            m_isShowAd
                           )
                        {
                            // This rectangle matches the close icon drawn in Draw. Clearing
                            // m_isShowAd stops both the drawing and the tap handling for the rest
                            // of the run; the setting is not stored. A tap elsewhere on the banner
                            // opens its link.
                            Rectangle clearRect = new Rectangle(740, 435, 45, 43);

                            if (clearRect.Contains(new Point((int)position.X, (int)position.Y)))
                            {
                                m_isShowAd = false;
                            }
                            else
                            {
                                WebBrowserTask wbtask = new WebBrowserTask();
                                wbtask.URL = m_adUri;
                                wbtask.Show();
                            }
                        }
                    }
                }
            }
            
            base.Update(gameTime);

        }
        /// <summary>
        /// Draws one frame and, in every state but pause, also advances each actor by calling
        /// ProcessStatus, so game speed follows the draw rate. Layering follows the call order:
        /// background, blood marks, actors, barriers, settings icons, score, banner, then the
        /// result or pause overlay.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            base.GraphicsDevice.Clear(Color.CornflowerBlue);
            this.spriteBatch.Begin();
            if (this.mGameStatus == STATUS_TITLE)
            {
                this.drawTitle();
            }
            else if (this.mGameStatus == STATUS_GAME || this.mGameStatus == STATUS_WIN || this.mGameStatus == STATUS_PAUSE)
            {
                this.DrawBG();
                for (int i = 0; i < this.mLevelCount[this.mLevel]; i++)
                {
                    if (this.mGameStatus != STATUS_PAUSE)
                    {
                        // Actors keep moving behind the result screen; only pause freezes them.
                        this.mActor[i].ProcessStatus(i);
                    }
                    this.mActor[i].DrawBlood();
                    // Each actor is checked against every barrier after it moves, and each barrier
                    // it overlaps gets it added to its list; 100 actors and 3 barriers make 300
                    // checks a frame.
                    for (int j = 0; j < this.mBarrierCount; j++)
                    {
                        Rectangle rect = this.mBarrier[j].getRect();
                        if (this.mActor[i].CheckLeaf(rect))
                        {
                            this.mBarrier[j].addActorList(this.mActor[i]);
                        }
                    }
                }
                // Actors are drawn in a second pass, so all blood marks from the first pass lie
                // beneath every actor.
                for (int k = 0; k < this.mLevelCount[this.mLevel]; k++)
                {
                    this.mActor[k].Draw();
                }
                for (int l = 0; l < this.mBarrierCount; l++)
                {
                    this.mBarrier[l].Draw();
                }
                this.DrawSound();
                this.spriteBatch.DrawString(this.mFont, this.mScore + "", new Vector2(20, 20), Color.DeepPink);
                if (m_isShowAd && this.textureSomaAd != null)
                {
                    this.spriteBatch.Draw(this.textureSomaAd, new Rectangle(800 - this.textureSomaAd.Width, 480 - this.textureSomaAd.Height, this.textureSomaAd.Width, this.textureSomaAd.Height), Color.White);
                    this.spriteBatch.Draw(this.closeSomaAd, new Rectangle(740, 435, 45, 43), Color.White);
                }
                // This is the running total of released actors. It grows by mActived once per
                // drawn frame that is not paused, as the actors' ProcessStatus above, and
                // ProcessMain caps mActived so the total stops at exactly mLevelCount[mLevel].
                if (this.mGameStatus != STATUS_PAUSE)
                {
                    this.mLastActived += this.mActived;
                }
                if (this.mGameStatus == STATUS_WIN)
                {
                    this.DrawWin();
                }
                else if (this.mGameStatus == STATUS_PAUSE)
                {
                    this.DrawPause();
                }
            }
            this.spriteBatch.End();
            base.Draw(gameTime);
        }
        /// <summary>
        /// Starts the next level, or repeats the current one when mReplay is set, and resets the
        /// level's counters, actors and barriers. The result screen sets mReplay; Play on the title
        /// sets mLevel to -1 first, which always leads to level 0.
        /// </summary>
        public void startGame()
        {
            // Example: finishing level 1 with a good rating leaves mReplay false, so mLevel
            // becomes 2 and mScore carries over. A poor rating sets mReplay, so mLevel stays 1 and
            // mScore drops back to mOldScore, the value it had when level 1 began.
            if (!this.mReplay || this.mLevel == -1)
            {
                this.mLevel++;
                this.mReplay = false;
            }
            else
            {
                this.mReplay = false;
                this.mScore = this.mOldScore;
            }
            this.mFrameCount = 0;
            this.mBugCount = 0;
            this.mkillAntCount = 0;
            this.mkillBugCount = 0;
            if (this.mLevel == 0)
            {
                this.mScore = 0;
            }
            // mOldScore now records this level's starting score for a later replay.
            this.mOldScore = this.mScore;
            this.creatActor();
            // Next(2) returns 0 or 1, so a level has two or three barriers.
            this.mBarrierCount = 2 + this.mRd.Next(2);
            this.mBarrier = new Barrier[this.mBarrierCount];
            for (int i = 0; i < this.mBarrierCount; i++)
            {
                this.mBarrier[i] = new Barrier(this);
                this.mBarrier[i].init();
            }
            // Taps made before the level, such as the one on Next, which lies over the banner,
            // are not taps on the banner.
            while (TouchPanel.IsGestureAvailable)
            {
                TouchPanel.ReadGesture();
            }
            this.mGameStatus = STATUS_GAME;
            // SetWin appends numbers to these labels, so each level starts them again from the
            // plain resource text.
            this.mKilled = Stringresource.killed;
            this.mEscaped = Stringresource.escaped;
            this.mHitrate = Stringresource.accuracy;
            this.mScorestr = Stringresource.score;
            this.mAntsstr = Stringresource.killants;
        }
        /// <summary>
        /// Tiles the background texture over the screen, with one extra column and row to cover a
        /// partial tile at the edge: a 64 px tile gives 800/64+1 = 13 columns and 480/64+1 = 8
        /// rows. The hole texture is then centred on top.
        /// </summary>
        public void DrawBG()
        {
            int width = this.mRunBG.Width;
            int height = this.mRunBG.Height;
            int columns = 800 / width + 1;
            int rows = 480 / height + 1;
            for (int i = 0; i < columns; i++)
            {
                for (int j = 0; j < rows; j++)
                {
                    this.spriteBatch.Draw(this.mRunBG, new Vector2(i * width, j * height), Color.White);
                }
            }
            int holeWidth = this.mRunHell.Width;
            int holeHeight = this.mRunHell.Height;
            this.spriteBatch.Draw(this.mRunHell, new Vector2((800 - holeWidth) / 2, (480 - holeHeight) / 2), Color.White);
        }
        /// <summary>
        /// Draws the result screen over the level, one step per frame. It advances mFrameCount
        /// itself and grows the box for nine steps. After that it shows the star rating and reveals
        /// a line of text every three steps until the buttons appear at step 28, about three
        /// seconds at ten steps a second. It also chooses between Replay and Next by setting
        /// mReplay.
        /// </summary>
        public void DrawWin()
        {
            Rectangle rectangle = new Rectangle(0, 0, 800, 480);
            Color color = Color.Black;
            color.A = 100;
            this.spriteBatch.FillRectangle(rectangle, color);
            this.mFrameCount++;
            Rectangle box;
            // During steps 1 to 9 the box grows from the screen's middle row, 40 px taller each
            // step: at step 5 it spans y 140 to 340. From step 10 it stays at 720x400.
            if (this.mFrameCount < 10)
            {
                box = new Rectangle(40, 240 - this.mFrameCount * 20, 720, this.mFrameCount * 40);
            }
            else
            {
                box = new Rectangle(40, 40, 720, 400);
            }
            Color color2 = Color.Black;
            color2.A = 200;
            this.spriteBatch.FillRectangle(rectangle, color2);
            color2 = Color.White;
            this.spriteBatch.DrawRectangle(box, color2);
            if (this.mFrameCount >= 10)
            {
                int width = this.mStar1.Width;
                int height = this.mStar1.Height;
                // killRate is the percentage of the level's actors killed (mDeaders). The division
                // is integer, so the value is truncated before the conversion to float: 72 of 100
                // gives 72, and 149 of 200 gives 74.
                float killRate = 100 * this.mDeaders / this.mLevelCount[this.mLevel];
                for (int i = 0; i < 3; i++)
                {
                    // The thresholds are 55, 70 and 85 for stars one to three, so a killRate of
                    // 72 lights two stars.
                    if (killRate > 100 - (3 - i) * 15)
                    {
                        this.spriteBatch.Draw(this.mStar1, new Vector2((800 - 3 * width) / 2 + i * width, 60f), Color.White);
                    }
                    else
                    {
                        this.spriteBatch.Draw(this.mStar2, new Vector2((800 - 3 * width) / 2 + i * width, 60f), Color.White);
                    }
                }
                if (this.mFrameCount >= 13)
                {
                    this.spriteBatch.DrawString(this.mFont, this.mKilled, new Vector2(250f, 100 + height), Color.White);
                }
                if (this.mFrameCount >= 16)
                {
                    this.spriteBatch.DrawString(this.mFont, this.mEscaped, new Vector2(250f, 100 + height + 40), Color.White);
                }
                if (this.mFrameCount >= 19)
                {
                    this.spriteBatch.DrawString(this.mFont, this.mHitrate, new Vector2(250f, 100 + height + 80), Color.White);
                }
                if (this.mFrameCount >= 22)
                {
                    this.spriteBatch.DrawString(this.mFont, this.mScorestr, new Vector2(250f, 100 + height + 120), Color.White);
                }
                if (this.mFrameCount >= 25)
                {
                    this.spriteBatch.DrawString(this.mFont, this.mAntsstr, new Vector2(250f, 100 + height + 160), Color.White);
                }
                // TouchEvent accepts the buttons from this same step. Below a killRate of 55 the
                // right button is Replay and mReplay is set; otherwise it is Next and mReplay is
                // cleared, and startGame reads the flag after the next tap. A rate of exactly 55
                // lights no star but still offers Next, since the two tests are strict in opposite
                // directions.
                if (this.mFrameCount >= 28)
                {
                    this.spriteBatch.Draw(this.mMenuBtn, this.mMenuBtnRect, null, Color.White);
                    if (killRate < 55f)
                    {
                        this.mReplay = true;
                        this.spriteBatch.Draw(this.mReplayBtn, this.mNextBtnRect, null, Color.White);
                        return;
                    }
                    this.mReplay = false;
                    this.spriteBatch.Draw(this.mNextBut, this.mNextBtnRect, null, Color.White);
                }
            }
        }
        /// <summary>
        /// Dims the level and shows Resume and the menu button; the pause branch of TouchEvent
        /// tests the same two rectangles.
        /// </summary>
        private void DrawPause()
        {
            Rectangle rectangle = new Rectangle(0, 0, 800, 480);
            Color color = Color.Black;
            color.A = 100;
            this.spriteBatch.FillRectangle(rectangle, color);
            this.spriteBatch.Draw(this.mResumeBtn, this.mResumeBtnRect, null, Color.White);
            this.spriteBatch.Draw(this.mMenuBtn, this.mMainBtnRect, null, Color.White);
        }
        /// <summary>
        /// Resets the level's tallies and builds mLevelCount[mLevel] actors at y 240. Each actor
        /// starts at random on one of two x positions 120 px apart, measured from the hole's left
        /// edge. With a 200 px hole, whose left edge is at x 300, actors start at x 330 or 450.
        /// </summary>
        private void creatActor()
        {
            int width = this.mRunHell.Width;
            this.mWiners = 0;
            this.mDeaders = 0;
            this.mActived = 0;
            this.mLastActived = 0;
            this.mActor = new Actor[this.mLevelCount[this.mLevel]];
            for (int i = 0; i < this.mLevelCount[this.mLevel]; i++)
            {
                this.mActor[i] = new Actor(this);
                int side = this.mRd.Next(2);
                this.mActor[i].init((800 - width) / 2 + 30 + 120 * side, 240);
            }
        }
        /// <summary>
        /// Chooses how many actors Draw releases this frame. Once mLastActived reaches the level's
        /// count, it gives 0 for the rest of the level.
        /// </summary>
        private void ProcessMain()
        {
            if (this.mLastActived >= this.mLevelCount[this.mLevel])
            {
                this.mActived = 0;
                return;
            }
            // Next(10) gives 0 to 9, and only 1 and 6 pass roll % 5 == 1, so a release happens in
            // two steps of ten; Next(3) then releases 0, 1 or 2 actors. That averages 0.2 actors a
            // step, so a level of 100 actors takes about 500 steps to release.
            int roll = this.mRd.Next(10);
            if (roll % 5 == 1)
            {
                this.mActived = this.mRd.Next(3);
            }
            else
            {
                this.mActived = 0;
            }
            // The cap keeps the total exact: with 100 actors, 99 released and 2 chosen, only 1
            // more is released.
            if (this.mLastActived + this.mActived > this.mLevelCount[this.mLevel])
            {
                this.mActived = this.mLevelCount[this.mLevel] - this.mLastActived;
            }
        }
        /// <summary>
        /// Switches to the result screen and appends this level's numbers to the result labels. The
        /// hit rate is an integer percent, so 37 kills of 50 gives 74%, and the escaped count is
        /// mBugCount minus mkillBugCount. After the last level, 3, the score enters the high-score
        /// list here.
        /// </summary>
        public void SetWin()
        {
            this.mGameStatus = STATUS_WIN;
            this.mKilled = this.mKilled + "   " + this.mkillBugCount;
            this.mEscaped = this.mEscaped + "   " + (this.mBugCount - this.mkillBugCount);
            int hitRate = 100 * this.mkillBugCount / this.mBugCount;
            this.mHitrate = this.mHitrate + "   " + hitRate + "%";
            this.mScorestr = this.mScorestr + "   " + this.mScore;
            this.mAntsstr = this.mAntsstr + "   " + this.mkillAntCount;
            if (this.mLevel == 3)
            {
                this.setScoreList();
            }
        }
        /// <summary>
        /// Vibrates for 100 ms when vibration is on; otherwise does nothing.
        /// </summary>
        public void onVibrator()
        {
            if (!this.mVibratorOn)
            {
                return;
            }
            this.vc.Start(TimeSpan.FromMilliseconds(100));
        }
        /// <summary>
        /// Draws the title background and its two animated actors, then either the high-score
        /// overlay or the Play, score and about buttons.
        /// </summary>
        private void drawTitle()
        {
            Rectangle destinationRectangle = new Rectangle(0, 0, 800, 480);
            this.spriteBatch.Draw(this.mTitleBG, destinationRectangle, null, Color.White);
            for (int i = 0; i < 2; i++)
            {
                this.mTitleActor[i].ProcessStatus(i);
                this.mTitleActor[i].Draw();
            }
            if (this.mScoreIsShowing)
            {
                this.drawScore();
                return;
            }
            this.spriteBatch.Draw(this.mButBig, this.mTitleBtnRect, null, Color.White);
            this.spriteBatch.Draw(this.mScoreBtn, this.mScoreBtnRect, null, Color.White);
            this.spriteBatch.Draw(this.mAboutBtn, this.mAboutBtnRect, null, Color.White);
        }
        private void DrawSound()
        {
            this.spriteBatch.Draw(this.mVBm, this.mVibBtnRect, null, Color.White);
            this.spriteBatch.Draw(this.mSoundBm, this.mSoundBtnRect, null, Color.White);
        }
        /// <summary>
        /// Opens the about text in a system message box with a single OK button, unless a Guide
        /// dialog is already showing, since only one can be open at a time.
        /// </summary>
        private void drawAbout()
        {
            List<string> list = new List<string>();
            list.Add("OK");
            if (!Guide.IsVisible)
            {
                Guide.BeginShowMessageBox(Stringresource.about, Stringresource.aboutcontent, list, 0, MessageBoxIcon.Alert, Game1.RespCallback, null);
            }
        }
        /// <summary>
        /// Completes the message box; the chosen button is not read.
        /// </summary>
        private static void RespCallback(IAsyncResult asynchronousResult)
        {
            Guide.EndShowMessageBox(asynchronousResult);
        }
        /// <summary>
        /// Draws each rank at x 250 and its score at x 550, with entry i at y 70 + (i+1)*30, so the
        /// first row is at y 100 and the rows are 30 px apart.
        /// </summary>
        private void drawScore()
        {
            Rectangle rectangle = new Rectangle(0, 0, 800, 480);
            Color color = Color.Black;
            color.A = 100;
            this.spriteBatch.FillRectangle(rectangle, color);
            Rectangle box = new Rectangle(20, 20, 760, 440);
            color = Color.Black;
            color.A = 200;
            this.spriteBatch.FillRectangle(rectangle, color);
            color = Color.White;
            this.spriteBatch.DrawRectangle(box, color);
            this.spriteBatch.DrawString(this.mFont, this.mScoreMenuStr, new Vector2(380f, 60f), color);
            for (int i = 0; i < 10; i++)
            {
                string str = i + 1 + "                     ";
                this.spriteBatch.DrawString(this.mFont, str, new Vector2(250f, 70 + (i + 1) * 30), color);
                this.spriteBatch.DrawString(this.mFont, this.mScoreList[i] + "", new Vector2(550f, 70 + (i + 1) * 30), color);
            }
        }
        /// <summary>
        /// Inserts mScore into the descending list and writes all ten entries to the data store.
        /// The first entry smaller than the score takes it, then carried moves each displaced value
        /// down one slot, and the last one falls off. Example: the list 50, 40, 30, 0 with a score
        /// of 45 becomes 50, 45, 40, 30. A score equal to an entry goes below it, and a score no
        /// larger than any entry leaves a list of non-negative scores unchanged.
        /// </summary>
        public void setScoreList()
        {
            int carried = 0;
            bool inserted = false;
            for (int i = 0; i < 10; i++)
            {
                int swap = 0;
                if (!inserted && this.mScore > this.mScoreList[i])
                {
                    carried = this.mScoreList[i];
                    this.mScoreList[i] = this.mScore;
                    inserted = true;
                }
                else if (carried > this.mScoreList[i])
                {
                    swap = carried;
                    carried = this.mScoreList[i];
                    this.mScoreList[i] = swap;
                }
                dataStore.SetValue("ScoreList" + i, this.mScoreList[i].ToString());
            }
        }
        /// <summary>
        /// Reads the ten entries saved by setScoreList, converting each stored string back to an
        /// int.
        /// </summary>
        public void getScoreList()
        {
            for (int i = 0; i < 10; i++)
            {
                this.mScoreList[i] = Convert.ToInt32(dataStore.GetValue("ScoreList" + i));
            }
        }
        /// <summary>
        /// Pauses only a running level; in any other state the call has no effect.
        /// </summary>
        public void pause()
        {
            if (this.mGameStatus == STATUS_GAME)
            {
                this.mGameStatus = STATUS_PAUSE;
            }
        }

        /// <summary>
        /// Handles raw touch points for the current state. Most branches return true at the first
        /// press or release they see, so at most one such point is handled per step. Moves and
        /// releases during play do not return, so every point reaches the barriers. Buttons act on
        /// release inside their rectangle, wherever the finger went down. Returns false when no
        /// branch stopped at a point.
        /// </summary>
        public bool TouchEvent()
        {
            TouchCollection state = TouchPanel.GetState();
            Vector2 position = default(Vector2);
            foreach (TouchLocation current in state)
            {
                position = current.Position;
                if (this.mGameStatus == STATUS_TITLE)
                {
                    if (current.State == TouchLocationState.Pressed)
                    {
                        float x = position.X;
                        float y = position.Y;
                        if (this.mTitleBtnRect.Contains((int)x, (int)y))
                        {
                            this.mTBtnPressed = true;
                        }
                        else if (this.mAboutBtnRect.Contains((int)x, (int)y))
                        {
                            this.mAboutBtnPressed = true;
                        }
                        else if (this.mScoreBtnRect.Contains((int)x, (int)y))
                        {
                            this.mScoreBtnPressed = true;
                        }
                        return true;
                    }
                    if (current.State == TouchLocationState.Released)
                    {
                        float x = position.X;
                        float y = position.Y;
                        if (this.mTitleBtnRect.Contains((int)x, (int)y))
                        {
                            // Play resets mLevel to -1 so that startGame begins at level 0 and
                            // ignores any leftover mReplay.
                            this.mLevel = -1;
                            this.startGame();
                        }
                        else if (this.mAboutBtnRect.Contains((int)x, (int)y))
                        {
                            this.drawAbout();
                        }
                        else if (this.mScoreBtnRect.Contains((int)x, (int)y))
                        {
                            this.mScoreIsShowing = true;
                        }
                        if (this.mTBtnPressed)
                        {
                            this.mTBtnPressed = false;
                        }
                        if (this.mScoreBtnPressed)
                        {
                            this.mScoreBtnPressed = false;
                        }
                        if (this.mAboutBtnPressed)
                        {
                            this.mAboutBtnPressed = false;
                        }
                        return true;
                    }
                }
                else
                {
                    if (this.mGameStatus == STATUS_GAME)
                    {
                        if (current.State == TouchLocationState.Pressed)
                        {
                            float x = position.X;
                            float y = position.Y;
                            // The settings icons toggle on press and are stored at once; the press
                            // still goes on to the barriers and actors.
                            if (this.mSoundBtnRect.Contains((int)x, (int)y))
                            {
                                if (!this.mSoundOn)
                                {
                                    this.mSoundOn = true;
                                    this.mSoundBm = this.mSoundonBm;
                                    dataStore.SetValue("SoundOn", "true");
                                }
                                else
                                {
                                    this.mSoundOn = false;
                                    this.mSoundBm = this.mSoundoffBm;
                                    dataStore.SetValue("SoundOn", "false");
                                }
                            }
                            if (this.mVibBtnRect.Contains((int)x, (int)y))
                            {
                                if (this.mVibratorOn)
                                {
                                    this.mVibratorOn = false;
                                    this.mVBm = this.mVoffBm;
                                    dataStore.SetValue("VibratorOn", "false");
                                }
                                else
                                {
                                    this.mVibratorOn = true;
                                    this.mVBm = this.mVonBm;
                                    dataStore.SetValue("VibratorOn", "true");
                                }
                            }
                            // A barrier that claims the tap consumes it, so the actors don't get
                            // that tap; otherwise every actor is offered it.
                            for (int i = 0; i < this.mBarrierCount; i++)
                            {
                                if (this.mBarrier[i].CheckTapEvent(x, y))
                                {
                                    return true;
                                }
                            }
                            for (int j = 0; j < this.mLevelCount[this.mLevel]; j++)
                            {
                                this.mActor[j].DealTapEvent(x, y);
                            }
                            return true;
                        }
                        else
                        {
                            if (current.State == TouchLocationState.Moved)
                            {
                                float x = position.X;
                                float y = position.Y;
                                // A drag moves each barrier and then lets it act on the actors in
                                // its list, which Draw filled from the overlaps.
                                for (int i = 0; i < this.mBarrierCount; i++)
                                {
                                    this.mBarrier[i].Move(x, y);
                                    this.mBarrier[i].ActiveActor();
                                }
                            }
                            else if (current.State == TouchLocationState.Released)
                            {
                                float x = position.X;
                                float y = position.Y;
                                for (int i = 0; i < this.mBarrierCount; i++)
                                {
                                    this.mBarrier[i].Clean(x, y);
                                }
                            }
                        }
                    }
                    else if (this.mGameStatus == STATUS_WIN)
                    {
                        // The result buttons respond only from step 28, when DrawWin first shows
                        // them.
                        if (current.State == TouchLocationState.Pressed && this.mFrameCount >= 28)
                        {
                            float x = position.X;
                            float y = position.Y;
                            if (this.mMenuBtnRect.Contains((int)x, (int)y))
                            {
                                this.mMenuBtnPressed = true;
                            }
                            else if (this.mNextBtnRect.Contains((int)x, (int)y))
                            {
                                this.mNextBtnPressed = true;
                            }
                            return true;
                        }
                        if (current.State == TouchLocationState.Released && this.mFrameCount >= 28)
                        {
                            float x = position.X;
                            float y = position.Y;
                            if (this.mMenuBtnRect.Contains((int)x, (int)y))
                            {
                                // Leaving through the menu button writes the score list, except
                                // after the last level, whose SetWin has written it already.
                                // Leaving a paused level through its main button does not.
                                this.mGameStatus = STATUS_TITLE;
                                if (this.mLevel != 3)
                                {
                                    this.setScoreList();
                                }
                            }
                            else if (this.mNextBtnRect.Contains((int)x, (int)y))
                            {
                                // Next after the last level (3) returns to the title instead of
                                // starting a level that does not exist. Replay plays it again.
                                if (this.mLevel + 1 > 3 && !this.mReplay)
                                {
                                    this.mGameStatus = STATUS_TITLE;
                                }
                                else
                                {
                                    this.startGame();
                                }
                            }
                            if (this.mNextBtnPressed)
                            {
                                this.mNextBtnPressed = false;
                            }
                            if (this.mMenuBtnPressed)
                            {
                                this.mMenuBtnPressed = false;
                            }
                            return true;
                        }
                    }
                    else if (this.mGameStatus == STATUS_PAUSE)
                    {
                        if (current.State == TouchLocationState.Pressed)
                        {
                            float x = position.X;
                            float y = position.Y;
                            if (this.mResumeBtnRect.Contains((int)x, (int)y))
                            {
                                this.mResumeBtnPressed = true;
                            }
                            else if (this.mMainBtnRect.Contains((int)x, (int)y))
                            {
                                this.mMainBtnPressed = true;
                            }
                            return true;
                        }
                        if (current.State == TouchLocationState.Released)
                        {
                            float x = position.X;
                            float y = position.Y;
                            // Going to the title from pause leaves the level's objects in place; a
                            // later Play rebuilds them through startGame.
                            if (this.mMainBtnRect.Contains((int)x, (int)y))
                            {
                                this.mGameStatus = STATUS_TITLE;
                            }
                            else if (this.mResumeBtnRect.Contains((int)x, (int)y))
                            {
                                this.mGameStatus = STATUS_GAME;
                            }
                            if (this.mMainBtnPressed)
                            {
                                this.mMainBtnPressed = false;
                            }
                            if (this.mResumeBtnPressed)
                            {
                                this.mResumeBtnPressed = false;
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
