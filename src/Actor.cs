/*
 * One cockroach or ant on the playfield, run as a status machine. init, or initTitle which calls
 * it, rolls kind, heading, scale, speed, score and blood sprite from the game's Random and level,
 * and picks the textures Draw needs. Each tick the game calls ProcessStatus to move, pause or
 * release the actor, and Draw and DrawBlood to render it; DealTapEvent kills it on a touch. Kills,
 * escapes and score are counted on Game1, and saveState/restoreState keep the fields under keys
 * ending in the actor's id.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Phone.Shell;

namespace KillCockroach
{
	class Actor
	{
		/// <summary>
		/// READY waits for release, RUNING moves, PAUSE stands still before turning, HIDE sits
		/// under a leaf, DEAD plays the death fade, WIN has escaped, and TITLE roams the title
		/// screen.
		/// </summary>
		private const int STATUS_READY= 0;
		private const int STATUS_RUNING= 1;
		private const int STATUS_DEAD= 2;
		private const int STATUS_WIN= 3;
		private const int STATUS_PAUSE= 4;
        private const int STATUS_HIDE = 5;
        private const int STATUS_TITLE = 6;
		
		private const int BUG_TYPE_0= 0;
		private const int BUG_TYPE_1= 1;
		private const int BUG_TYPE_2= 2;
        /// <summary>
        /// Type 3 is the ant; each type owns frames type*2 and type*2+1 of mXiaoqiangBm.
        /// </summary>
        private const int BUG_TYPE_ANT = 3;

        private const int BUG_WIDTH = 40;
        private const int BUG_HEIGHT = 52;
        private const int BIG_WIDTH = 60;
        private const int BIG_HEIGHT = 70;
        private const int HIT_SIZE = 75;
        private const int BLOOD_WIDTH = 70;
        private const int BLOOD_HEIGHT = 70;


		private int mActorX;
		private int mActorY;
		private int mActorType;
		/// <summary>
		/// Radians; 0 points up and angles turn clockwise, since ActorMove adds sin to x and
		/// subtracts cos from y.
		/// </summary>
		private float mActorAngle;
		private float mActorScale;

		/// <summary>
		/// Running ticks before the next pause. mActorNowStep counts up to it while running, up to
		/// mActorPause while paused, and its parity picks the walking frame.
		/// </summary>
		private int mNextChange;
		private int mActorNowStep;
        private int mActorPause;
        private int mActorStatus;

		private int mActorSpeed;
		private int mActorBloodType;

		
        /// <summary>
        /// Set to 50 by setHide and counted down by ProcessStatus; the leaf releases the actor at
        /// zero.
        /// </summary>
        private int mActorHideCount;
		private int mActorscore;
		private int mDeadStep;
        private bool mHided;
        
		private Game1 mGameView;

        private Rectangle mBloodSrcRect;

        private Texture2D mActorBitmap1;
		private Texture2D mActorBitmap2;
	
		public Actor(Game1 gameView)
		{
			mGameView=gameView;
		}
		
		public void init(int startX,int startY)
		{

            mHided = false;
			mActorStatus=STATUS_READY;
			mActorX=startX;
			mActorY=startY;
			// Only a roll of 3 out of 0 to 7 keeps the ant, one chance in eight; any other roll
			// becomes bug type 0 to 2 below.
			mActorType=mGameView.mRd.Next(8);
            // 0.017453292 is pi/180, turning whole degrees into radians.
            mActorAngle = 0.017453292f * mGameView.mRd.Next(360);
			mActorScale=(mGameView.mRd.Next(3)+1)/2f;
			mNextChange=10+mGameView.mRd.Next(40);
			// At level 2 the speed is 5+4+Next(12), so 9 to 20 pixels a tick; the score is ten
			// times the speed.
			mActorSpeed=5+mGameView.mLevel*2+mGameView.mRd.Next(8+mGameView.mLevel*2);
            mActorscore = mActorSpeed*10;
            if (mActorType != BUG_TYPE_ANT)
            {
                mActorType = mGameView.mRd.Next(3);
                mGameView.mBugCount++;
            }
            else
            {
                // Ants are left out of mBugCount and take points away when tapped.
                mActorscore = -mActorSpeed*10;
            }
			mActorBloodType=mGameView.mRd.Next(6);
			mActorBitmap1=mGameView.mXiaoqiangBm[mActorType*2];
			mActorBitmap2=mGameView.mXiaoqiangBm[mActorType*2+1];
			// Blood type 0 to 5 picks column type%2 and row type/2 of the 70x70 cells; type 3
			// gives the cell at (70,70).
			mBloodSrcRect = new Rectangle(BLOOD_WIDTH * (mActorBloodType % 2), mActorBloodType / 2 * BLOOD_HEIGHT, BLOOD_WIDTH, BLOOD_HEIGHT);
		}   
   
        public void initTitle()
        {
            int tempx = mGameView.mRd.Next(740);
            int tempy = mGameView.mRd.Next(410);
            init(tempx, tempy);
            // Skips READY so the title actor roams at once.
            mActorStatus = STATUS_TITLE;
        }


		public void Draw()
		{
            if (mActorStatus == STATUS_DEAD || mActorStatus == STATUS_RUNING || mActorStatus == STATUS_PAUSE || mActorStatus == STATUS_HIDE || mActorStatus == STATUS_TITLE)
            {
                // First 30 dead frames: the score floats over the still body, losing 8 alpha a
                // frame. It is blue for an ant, whose negative value brings its own minus sign,
                // and red with a plus for a bug.
                if (mDeadStep < 30 && mActorStatus == STATUS_DEAD)
                {
                    mDeadStep++;
                    Color color;
                    if (mActorType == BUG_TYPE_ANT)
                    {
                        color = Color.Blue;
                    }
                    else 
                    {
                        color = Color.Red;
                    }
                    color.A = (byte)(255 - mDeadStep * 8);
                    if (mActorType == BUG_TYPE_ANT)
                    {
                        mGameView.spriteBatch.DrawString(mGameView.mFont, "" + mActorscore, new Vector2(mActorX, mActorY), color);

                    }
                    else
                    {
                        mGameView.spriteBatch.DrawString(mGameView.mFont, "+" + mActorscore, new Vector2(mActorX, mActorY), color);
                    }
                    mGameView.spriteBatch.Draw(mActorBitmap1, new Vector2(mActorX, mActorY), null, Color.White, mActorAngle, new Vector2(mActorBitmap2.Width / 2, mActorBitmap2.Height / 2), mActorScale, SpriteEffects.None, 0);
                }
                else
                    if (mDeadStep < 80 && mActorStatus == STATUS_DEAD)
                    {
                        mDeadStep++;
                        Color color = Color.White;
                        color.A = (byte)(255 - (mDeadStep - 30) * 5);
                        mGameView.spriteBatch.Draw(mActorBitmap1, new Vector2(mActorX, mActorY), null, color, mActorAngle, new Vector2(mActorBitmap2.Width / 2, mActorBitmap2.Height / 2), mActorScale, SpriteEffects.None, 0);
                    }
                    else
                        if (mActorStatus == STATUS_DEAD)
                        {
                        }
                        else
                            if (mActorStatus == STATUS_PAUSE)
                            {
                                mGameView.spriteBatch.Draw(mActorBitmap1, new Vector2(mActorX, mActorY), null, Color.White, mActorAngle, new Vector2(mActorBitmap1.Width / 2, mActorBitmap2.Height / 2), mActorScale, SpriteEffects.None, 0);
                            }
                            else
                            {
                                // Frames alternate on the parity of mActorNowStep; hiding does not
                                // advance it, so a hidden actor holds one frame.
                                if (mActorNowStep % 2 == 0)
                                {
                                    mGameView.spriteBatch.Draw(mActorBitmap1, new Vector2(mActorX, mActorY), null, Color.White, mActorAngle, new Vector2(mActorBitmap2.Width / 2, mActorBitmap2.Height / 2), mActorScale, SpriteEffects.None, 0);
                                }
                                else
                                {
                                    mGameView.spriteBatch.Draw(mActorBitmap2, new Vector2(mActorX, mActorY), null, Color.White, mActorAngle, new Vector2(mActorBitmap2.Width / 2, mActorBitmap2.Height / 2), mActorScale, SpriteEffects.None, 0);
                                }
                            }
            }
		}

		/// <summary>
		/// Green stain under a dead actor. It reads mDeadStep, but only Draw advances that, and
		/// Draw stops at 80.
		/// </summary>
		public void DrawBlood()
		{
			if(mDeadStep < 50 && mActorStatus == STATUS_DEAD)
			{
                Rectangle destRect = new Rectangle(mActorX - mActorBitmap1.Width / 2 - 5, mActorY - mActorBitmap1.Height / 2, BLOOD_WIDTH, BLOOD_HEIGHT);
                mGameView.spriteBatch.Draw(mGameView.mBlood, destRect, mBloodSrcRect, Color.Green);

			}
			else if(mDeadStep < 100 && mActorStatus == STATUS_DEAD )
			{
                Rectangle destRect = new Rectangle(mActorX - mActorBitmap1.Width / 2 - 5, mActorY - mActorBitmap1.Height / 2, BLOOD_WIDTH, BLOOD_HEIGHT);
                Color color = Color.Green;
                color.A = (byte)(255 - (mDeadStep - 50) * 5);
                mGameView.spriteBatch.Draw(mGameView.mBlood, destRect, mBloodSrcRect, color);
			}
        }
		

		public void ProcessStatus(int id)
		{
			if(mActorStatus == STATUS_READY)
			{
				// Released when id falls in the batch the game opened: with mLastActived 4 and
				// mActived 3, ids 4, 5 and 6 start running.
				if(mGameView.mActived >0&&id>=mGameView.mLastActived&&id<mGameView.mLastActived+mGameView.mActived)
				{
                    mActorStatus=STATUS_RUNING;
				}
				
			}
			else if(mActorStatus == STATUS_RUNING)
			{
                mActorNowStep++;
				// An escape counts as a winner; once dead plus escaped actors reach the level's
				// quota, SetWin is called.
				if(CheckOutScreen())
				{
                    mActorStatus=STATUS_WIN;
					mGameView.mWiners++;
					int sum=mGameView.mDeaders+mGameView.mWiners;
					if(sum >= mGameView.mLevelCount[mGameView.mLevel])
					{
						mGameView.SetWin();
					}
				}
				else if(mActorNowStep == mNextChange)
				{
                    mNextChange=10+mGameView.mRd.Next(30);
                    mActorNowStep=0;
					mActorPause=3+mGameView.mRd.Next(5);
                    mActorStatus=STATUS_PAUSE;
				}

				ActorMove();
			}
			else if(mActorStatus == STATUS_PAUSE)
			{
                mActorNowStep++;
                if (mActorNowStep == mActorPause)
                {
                    // A pause ends with a turn of -45 to +44 degrees and a new speed from init's
                    // formula. Only overflow above 2*pi is wrapped; negative angles are kept.
                    mActorAngle = mActorAngle + 0.017453292f * (mGameView.mRd.Next(90) - 45);
                    if (mActorAngle > 2 * Math.PI)
                    {
                        mActorAngle=(float)(mActorAngle-2*Math.PI);
                    }
                    mActorNowStep=0;
                    mActorSpeed = 5 + mGameView.mLevel * 2 + mGameView.mRd.Next(8 + mGameView.mLevel * 2);
                    mActorStatus=STATUS_RUNING;
                }

			}
			else if(mActorStatus == STATUS_HIDE)
			{
				mActorHideCount --;
			}
            else if (mActorStatus == STATUS_TITLE)
            {
                mActorNowStep++;
                ActorMove();
                checkTitleActor();

            }
		}

        /// <summary>
        /// When the title actor's box touches an edge, it gets a heading from a 180-degree arc
        /// pointing inward and a speed of 5 to 12. Past the left edge it takes 0 to 179 degrees,
        /// where sin is not negative, so x no longer falls. Edges are tried in the order left, top,
        /// right, bottom.
        /// </summary>
        private void checkTitleActor()
        {
            if (mActorX < 0 || mActorX + BIG_WIDTH > 800 || mActorY < 0 || mActorY + BIG_HEIGHT > 480)
            {
                if (mActorX < 0)
                {
                    mActorAngle = 0.017453292f * mGameView.mRd.Next(180);
                }
                else if (mActorY < 0)
                {
                    mActorAngle = 0.017453292f * (90 + mGameView.mRd.Next(180));
                }
                else if (mActorX + BIG_WIDTH > 800)
                {
                    mActorAngle = 0.017453292f * (180 + mGameView.mRd.Next(180));
                }
                else if (mActorY + BIG_HEIGHT > 480)
                {
                    mActorAngle = 0.017453292f * (270 + mGameView.mRd.Next(180));
                }
                mActorSpeed = 5 + mGameView.mRd.Next(8);
            }
        }


		private bool CheckOutScreen()
		{

			// True only once the actor is wholly past an edge, using BIG_WIDTH and BIG_HEIGHT as
			// the margin on the left and top.
			if(mActorX+BIG_WIDTH< 0||mActorX> 800||mActorY+BIG_HEIGHT< 0||mActorY> 480)
			{
				return true;
			}

			return false;
		}

		public bool CheckLeaf(Rectangle rect)
		{
			// Only running or hidden actors qualify, and only the anchor point is tested.
			if(mActorStatus == STATUS_RUNING || mActorStatus == STATUS_HIDE)
			{
				if (rect.Contains(mActorX, mActorY))
				{
					return true;
				}
			}
			return false;
		}

		private void ActorMove()
		{
			// The casts truncate toward zero: speed 10 at 90 degrees gives tempx 10 and tempy 0, a
			// move to the right. At 0 degrees the actor moves 10 up.
			int tempy=(int)(mActorSpeed*Math.Cos(mActorAngle));
			int tempx=(int)(mActorSpeed*Math.Sin(mActorAngle));
			mActorX+= tempx;
			mActorY-= tempy;

			
		}

		public void DealTapEvent(float x, float y)
		{
			// Only running or paused actors can be hit. The HIT_SIZE square starts at the second
			// frame's top-left corner, not at its centre.
			if(mActorStatus == STATUS_RUNING||mActorStatus == STATUS_PAUSE)
			{
                Rectangle rect = new Rectangle(mActorX - mActorBitmap2.Width / 2, mActorY - mActorBitmap2.Height / 2, HIT_SIZE, HIT_SIZE);
                if (rect.Contains((int)(x), (int)(y)))
                {
                    // A kill adds the score, which is negative for an ant, and checks the level
                    // quota as an escape does. The sound follows mSoundOn, but onVibrator is
                    // called either way.
                    mActorStatus = STATUS_DEAD;
                    mGameView.mDeaders++;
                    if (mActorType == BUG_TYPE_ANT)
                    {
                        mGameView.mkillAntCount++;
                    }
                    else 
                    {
                        mGameView.mkillBugCount++;
                    }
                    mGameView.mScore += mActorscore;
                    int sum = mGameView.mDeaders + mGameView.mWiners;

                    if (sum >= mGameView.mLevelCount[mGameView.mLevel])
                    {
                        mGameView.SetWin();
                    }
                    if (mGameView.mSoundOn)
                    {
                        mGameView.m_BeatSound.Play();
                    }
                    mGameView.onVibrator();
                }
			}


		}

		public void setHide(bool hide)
		{
			// Only the first hide takes effect. Once mHided is set, a hide request falls to else
			// and, like any unhide, forces RUNING with a zero count.
			if(hide && !mHided)
			{
                mActorStatus = STATUS_HIDE;
                mActorHideCount = 50;
                mHided = true;
			}
			else
			{
                mActorStatus = STATUS_RUNING;
				mActorHideCount=0;
			}
		}
		public int getHideCount()
		{
			return mActorHideCount;
		}

        /// <summary>
        /// Keys are the field name plus the id, such as mActorX3. restoreState rebuilds the
        /// textures and blood cell from the stored types.
        /// </summary>
        public void saveState(PhoneApplicationService bundle, int id)
        {
            bundle.State["mActorStatus" + id] = mActorStatus;
            bundle.State["mActorX" + id] = mActorX;
            bundle.State["mActorY" + id] = mActorY;
            bundle.State["mActorType" + id] = mActorType;
            bundle.State["mActorAngle" + id] = mActorAngle;
            bundle.State["mActorScale" + id] = mActorScale;

            bundle.State["mNextChange" + id] = mNextChange;
            bundle.State["mActorSpeed" + id] = mActorSpeed;
            bundle.State["mActorscore" + id] = mActorscore;
            bundle.State["mActorBloodType" + id] = mActorBloodType;

            bundle.State["mHided" + id] = mHided;

            bundle.State["mActorNowStep" + id] = mActorNowStep;
            bundle.State["mActorPause" + id] = mActorPause;

            bundle.State["mActorHideCount" + id] = mActorHideCount;
            bundle.State["mDeadStep" + id] = mDeadStep;
            
        }

        public void restoreState(PhoneApplicationService bundle, int id)
        {

            mActorStatus = (int)(bundle.State["mActorStatus" + id]);
            mActorX = (int)(bundle.State["mActorX" + id]);
            mActorY = (int)(bundle.State["mActorY" + id]);
            mActorType = (int)(bundle.State["mActorType" + id]);
            mActorAngle = (float)(bundle.State["mActorAngle" + id]);
            mActorScale = (float)(bundle.State["mActorScale" + id]);
            mNextChange = (int)(bundle.State["mNextChange" + id]);
            mActorSpeed=(int)(bundle.State["mActorSpeed" + id]);
            mActorscore = (int)(bundle.State["mActorscore" + id]);
            mActorBloodType = (int)(bundle.State["mActorBloodType" + id]);

            mHided = (bool)(bundle.State["mHided" + id]);

            mActorNowStep = (int)(bundle.State["mActorNowStep" + id]);
            mActorPause = (int)(bundle.State["mActorPause" + id]);

            mActorHideCount = (int)(bundle.State["mActorHideCount" + id]);
            mDeadStep = (int)(bundle.State["mDeadStep" + id]);

            mActorBitmap1 = mGameView.mXiaoqiangBm[mActorType * 2];
            mActorBitmap2 = mGameView.mXiaoqiangBm[mActorType * 2 + 1];
            mBloodSrcRect = new Rectangle(BLOOD_WIDTH * (mActorBloodType % 2), mActorBloodType / 2 * BLOOD_HEIGHT, BLOOD_WIDTH, BLOOD_HEIGHT);

            //此处是为了开始按钮之后保持小强之前保存的状态修改返回主页演变
            if (mActorStatus == STATUS_HIDE)
            {
                // mHided stays restored as true, so this actor cannot hide again.
                mActorStatus = STATUS_RUNING;
                mActorHideCount = 0;
            }

        }
	}   
}
