/*
 * A draggable leaf that bugs hide under. init places it at random with one of four textures. A
 * touch in its grab square stores the finger's offset, Move drags the leaf by that offset, and
 * Clean clears the offset on release. addActorList, ActiveActor and removeActorList keep the list
 * of actors hidden under it and switch them with Actor.setHide. saveState/restoreState keep its
 * position, rotation and type under keys ending in its id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Microsoft.Phone.Shell;


namespace KillCockroach
{
    class Barrier
    {

        public int mBarrierX;

        public int mBarrierY;

        public Texture2D mBitmap;

        /// <summary>
        /// A whole number 0 to 359, passed straight to SpriteBatch.Draw as the rotation.
        /// </summary>
        public int mRotateAngle;

        public int mType;

        private Game1 mGameView;

        /// <summary>
        /// Actors currently hidden under this leaf.
        /// </summary>
        private List<Actor> mActorList=new List<Actor>();

        /// <summary>
        /// The finger's offset from the bitmap's top-left during a drag; Move drags only while both
        /// offsets are nonzero.
        /// </summary>
        private int mMoveInitX;

        private int mMoveInitY;
        private const int LEAF_WIDTH = 120;
        /// <summary>
        /// Side of the inner square, inset 30 from the corner, that hides bugs.
        /// </summary>
        private const int REAL_LEAF_WIDTH = 60;

        public Barrier(Game1 gameView)
        {
            mGameView = gameView;
        }

        public void init()
        {
            mBarrierX = mGameView.mRd.Next(680);
            mBarrierY = mGameView.mRd.Next(360);
            mRotateAngle = mGameView.mRd.Next(360);
            mType = mGameView.mRd.Next(4);
            mBitmap = mGameView.mLeafBm[mType];
        }

        public bool CheckTapEvent(float x, float y)
        {
            // The grab square is LEAF_WIDTH wide from the bitmap's top-left corner. A touch inside
            // it stores the finger's offset from that corner for Move.
            Rectangle rect = new Rectangle(mBarrierX - mBitmap.Width / 2, mBarrierY - mBitmap.Height / 2, LEAF_WIDTH, LEAF_WIDTH);
            if (rect.Contains((int)x, (int)y))
            {
                mMoveInitX = (int)(x - mBarrierX + mBitmap.Width / 2);
                mMoveInitY = (int)(y - mBarrierY + mBitmap.Height / 2);
            }

            // The result uses a 90x90 square inset 30 from the corner, not the grab square. A
            // touch near the corner therefore grabs the leaf but returns false.
            Rectangle rect2 = new Rectangle(mBarrierX - mBitmap.Width / 2 + 30, mBarrierY - mBitmap.Height / 2 + 30, 90, 90);
            if (rect2.Contains((int)x, (int)y))
            {
                return true;
            }
            return false;
        }

        public void Move(float x, float y)
        {
            Rectangle rect = new Rectangle(mBarrierX - mBitmap.Width / 2, mBarrierY - mBitmap.Height / 2, LEAF_WIDTH, LEAF_WIDTH);
            // A drag needs a stored offset and the finger still inside the current grab square, so
            // a fast swipe beyond that square loses the leaf. Grabbing at offset (40,50) and
            // moving to (300,200) puts the corner at (260,150).
            if (mMoveInitX != 0 && mMoveInitY != 0 && rect.Contains((int)x, (int)y))
            {
                mBarrierX = (int)(x - mMoveInitX + mBitmap.Width / 2);
                mBarrierY = (int)(y - mMoveInitY + mBitmap.Height / 2);
            }
        }

        public void Clean(float x, float y)
        {
            Rectangle rect = new Rectangle(mBarrierX - mBitmap.Width / 2, mBarrierY - mBitmap.Height / 2, LEAF_WIDTH, LEAF_WIDTH);
            // Release clears the offset only when it lands in the grab square.
            if (rect.Contains((int)x, (int)y))
            {
                mMoveInitX = 0;
                mMoveInitY = 0;
            }
        }

        public void Draw()
        {
            mGameView.spriteBatch.Draw(mBitmap, new Vector2(mBarrierX, mBarrierY), null, Color.White, mRotateAngle, new Vector2(mBitmap.Width / 2, mBitmap.Height / 2), 1, SpriteEffects.None, 0);
        }

        public Rectangle getRect()
        {
            return new Rectangle(mBarrierX - mBitmap.Width / 2 + 30, mBarrierY - mBitmap.Height / 2 + 30, REAL_LEAF_WIDTH, REAL_LEAF_WIDTH);
        }

        public void addActorList(Actor actor)
        {
            // The first call hides the actor for 50 ticks. Later calls wait for its count, which
            // ProcessStatus lowers, and release it at zero or below. An actor that has already
            // hidden once is set running by setHide and released at once.
            if (!mActorList.Contains(actor)) 
            {
                mActorList.Add(actor);
                actor.setHide(true);
            }

            if (actor.getHideCount() <= 0)
            {
                mActorList.Remove(actor);
                actor.setHide(false);
            }

        }

        public void removeActorList(Actor actor)
        {
            if (mActorList.Contains(actor)) 
            {
                mActorList.Remove(actor);
                actor.setHide(false);
            }
   
        }

        public void ActiveActor()
        { 
            for(int i=0; i< mActorList.Count; i++)
            {
                Actor actor = mActorList.ElementAt(i);
                Rectangle rect=this.getRect();   
                // CheckLeaf is true only for a running or hidden bug whose position lies inside
                // the leaf. A bug that the dragged leaf has left is released and set running.
                if (!actor.CheckLeaf(rect))
                 {
                     mActorList.Remove(actor);
                     actor.setHide(false);
                     // Steps back so the element that moved into slot i is not skipped.
                     i--;
                 }
            }
        }

        public void saveState(PhoneApplicationService bundle,int id)
        {
            // The actor list and drag offsets are not stored, so a restored leaf holds no actors.
            bundle.State["mBarrierX" + id] = mBarrierX;
            bundle.State["mBarrierY" + id] = mBarrierY;
            bundle.State["mRotateAngle" + id] = mRotateAngle;
            bundle.State["mType" + id] = mType;
        }

        public void restoreState(PhoneApplicationService bundle, int id)
        {
            mBarrierX = (int)(bundle.State["mBarrierX" + id]);
            mBarrierY = (int)(bundle.State["mBarrierY" + id]);
            mRotateAngle = (int)(bundle.State["mRotateAngle" + id]);
            mType = (int)(bundle.State["mType" + id]);
            
            mBitmap = mGameView.mLeafBm[mType];
        }

        
	}
}
