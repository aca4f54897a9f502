/*
 * Defines base types for short-lived visual effects. BaseParticle holds a particle's position,
 * scale, rectangle, colour and speed, with empty Update/Draw for subclasses. Explosion carries a
 * position and a needRemove flag that its owner checks to drop it. CellExplosion plays a
 * horizontal strip of 64×64 frames from the fire texture, stepping one frame per 0.03 s and
 * flagging itself after the last.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BririNix.Classes.Explosions
{
    public class BaseParticle
    {
        Vector2 position = Vector2.Zero;
        Vector2 scale = Vector2.One;
        Rectangle rectangle = Rectangle.Empty;
        Color color = Color.White;

        public Vector2 Speed { get; set; }

        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        public virtual Rectangle Rectangle
        {
            get
            {
                return rectangle;
            }
            set
            {
                rectangle = value;
            }
        }

        public virtual Vector2 Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        public virtual Vector2 Scale
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }

        public virtual void Update(GameTime gameTime)
        {

        }

        public virtual void Draw(GameTime gameTime)
        {

        }
    }

    public class Explosion
    {
        #region Variables
        public Vector2 position;
        public bool needRemove;
        public Color color;
        public float speed;
        #endregion

        #region Methods
        public Explosion(Vector2 _position)
        {
            position = _position;

            needRemove = false;

            color = Color.White;
        }

        public virtual void Update(GameTime gameTime)
        {

        }

        public virtual void Draw(GameTime gameTime)
        {

        } 
        #endregion
    }

    public class CellExplosion : Explosion
    {
        float totalTime;

        /// <summary>
        /// Loaded through MainGame.instance.content when each explosion is constructed, so the game
        /// instance must exist by then.
        /// </summary>
        Texture2D texture = MainGame.instance.content.Load<Texture2D>("Textures\\Game\\fire");
        Rectangle sourceRectangle = Rectangle.Empty;
        float timeForFrame = 0.03f;
        Vector2 frameSize = new Vector2(64, 64);
        /// <summary>
        /// Half the frame size, so each frame is centred on position and scaled about its middle.
        /// </summary>
        Vector2 frameOrigin = new Vector2(32, 32);
        int frameCount = 10;

        int frame;
        Vector2 scale = new Vector2(2.3f);

        public CellExplosion(Vector2 _position) : base(_position)
        {

        }

        public override void Update(GameTime gameTime)
        {
            totalTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // At most one frame advances per update, and the timer resets to zero instead of
            // carrying the remainder, so a long update never skips animation frames.
            if (totalTime > timeForFrame)
            {
                frame++;
                // With frameCount 10, frames 0 to 9 are shown; the step to frame 10 sets
                // needRemove.
                if (frame > frameCount - 1)
                {
                    needRemove = true;
                }
                totalTime = 0;
            }

            // Frames sit side by side in the strip: frame 3 starts at x = 64 × 3 = 192.
            sourceRectangle = new Rectangle((int)frameSize.X * frame, 0, (int)frameSize.X, (int)frameSize.Y);

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            MainGame.spriteBatch.Draw(
                texture,
                position,
                sourceRectangle,
                Color.White,
                0f,
                frameOrigin,
                scale,
                SpriteEffects.None, 0f);

            base.Draw(gameTime);
        }
    }
}
