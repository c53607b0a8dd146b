using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace KillCockroach
{
    /// <summary>
    /// A SpriteBatch that also fills and outlines rectangles, for the dark layers and the frames of
    /// the result screen, the pause screen and the score list.
    /// </summary>
    public class ShapeSprite : SpriteBatch
    {
        private Texture2D mPixel;

        public ShapeSprite(GraphicsDevice graphicsDevice)
            : base(graphicsDevice)
        {
            this.mPixel = new Texture2D(graphicsDevice, 1, 1);
            this.mPixel.SetData(new Color[] { Color.White });
        }

        public void FillRectangle(Rectangle rectangle, Color color)
        {
            this.Draw(this.mPixel, rectangle, color);
        }

        /// <summary>
        /// A one-pixel outline drawn inside the rectangle.
        /// </summary>
        public void DrawRectangle(Rectangle rectangle, Color color)
        {
            this.FillRectangle(new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, 1), color);
            this.FillRectangle(new Rectangle(rectangle.X, rectangle.Bottom - 1, rectangle.Width, 1), color);
            this.FillRectangle(new Rectangle(rectangle.X, rectangle.Y, 1, rectangle.Height), color);
            this.FillRectangle(new Rectangle(rectangle.Right - 1, rectangle.Y, 1, rectangle.Height), color);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.mPixel.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
