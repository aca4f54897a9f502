/*
 * Implements a textured, positioned element with origin, scale, rotation, alpha, an optional
 * source rectangle and an optional parent. Rectangle derives a screen-space hit box from these:
 * the scaled size around the origin, shifted by each ancestor's top-left and by InputOffset. The
 * box is cached until Position or Origin changes. Initialize sets the defaults, taking Size from
 * an explicit size, else the source rectangle, else the texture, and centring Origin.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BririNix.Classes
{
    public class Sprite
    {
        #region Private members

        /// <summary>
        /// Position and Origin last used to build c_rect.
        /// </summary>
        Vector2 c_position;
        Vector2 c_origin;

        Rectangle c_rect;

        #endregion

        #region Public properties

        /// <summary>
        /// Parent of this sprite
        /// </summary>
        public Sprite Parent { get; set; }

        /// <summary>
        /// Texture
        /// </summary>
        public Texture2D Texture { get; set; }

        /// <summary>
        /// Origin
        /// </summary>
        public Vector2 Origin { get; set; }

        /// <summary>
        /// Rotation
        /// </summary>
        public float Rotation { get; set; }

        /// <summary>
        /// Scale
        /// </summary>
        public Vector2 Scale { get; set; }

        /// <summary>
        /// Size
        /// </summary>
        public Vector2 Size { get; set; }

        /// <summary>
        /// Effect
        /// </summary>
        public SpriteEffects Effect { get; set; }

        /// <summary>
        /// Alpha
        /// </summary>
        public float Alpfa { get; set; }

        /// <summary>
        /// Top left corner
        /// </summary>
        public Vector2 TopLeftCorner
        {
            // Ignores Scale, unlike Rectangle.
            get { return Position - Origin; }
        }

        /// <summary>
        /// Position
        /// </summary>
        public Vector2 Position { get; set; }

        /// <summary>
        /// Input offset
        /// </summary>
        public Vector2 InputOffset { get; set; }

        /// <summary>
        /// Source rectangle
        /// </summary>
        public Rectangle? SourceRectangle { get; set; }

        /// <summary>
        /// Rectangle
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                // Only Position and Origin are compared, so a change to Scale, Size, InputOffset
                // or a parent's position keeps the old rectangle until one of them changes or
                // ClearCache runs.
                if (c_position != Position || c_origin != Origin)
                {
                    // Example: Position (100,100), Origin (32,32), Scale 2, Size 64×64 give X = Y
                    // = 100 − 64 = 36, width and height 128.
                    c_rect = new Rectangle(
                        (int)(Position.X - Origin.X * Scale.X),
                        (int)(Position.Y - Origin.Y * Scale.Y),
                        (int)(Size.X * Scale.X),
                        (int)(Size.Y * Scale.Y)
                    );

                    // Transform rect position based on parent offset
                    for (Sprite p = Parent; p != null; p = p.Parent)
                    {
                        // Each ancestor adds its unscaled Position minus Origin, truncated per
                        // component, walking up to the root.
                        c_rect.X += (int)p.Position.X - (int)p.Origin.X;
                        c_rect.Y += (int)p.Position.Y - (int)p.Origin.Y;
                    }

                    // Input offset
                    c_rect.X += (int)InputOffset.X;
                    c_rect.Y += (int)InputOffset.Y;

                    c_origin = Origin;
                    c_position = Position;
                }

                return c_rect;
            }
        }
        #endregion

        #region Methods

        public void ClearCache()
        {
            // Forces a rebuild on the next read, unless Position and Origin are both zero; then
            // they still match and the old rectangle stays.
            c_origin = Vector2.Zero;
            c_position = Vector2.Zero;
        }

        /// <summary>
        /// Sprite constructor
        /// </summary>
        public Sprite(Texture2D texture, Vector2? position = null, Sprite parent = null, Vector2? size = null, Rectangle? sourceRectangle = null)
        {
            Initialize(texture, position ?? Vector2.Zero, parent, size, sourceRectangle);
        }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="position"></param>
        /// <param name="size"></param>
        /// <param name="sourceRectangle"></param>
        /// <returns></returns>
        public virtual void Initialize(Texture2D texture, Vector2? position = null, Sprite parent = null, Vector2? size = null, Rectangle? sourceRectangle = null)
        {
            Parent = parent;
            Texture = texture;
            Position = position ?? Vector2.Zero;
            Rotation = 0;
            Scale = new Vector2(1f);
            // The texture's size is read whenever no size is given, even with a source rectangle,
            // so texture may be null only when size is passed.
            Size = size ?? new Vector2(texture.Width, texture.Height);
            Effect = SpriteEffects.None;
            Alpfa = 1f;
            SourceRectangle = sourceRectangle;
            // Without an explicit size, a source rectangle overrides the texture size: a 64×64
            // frame from a 640-wide strip gives Size 64×64.
            if (size == null && SourceRectangle != null)
                Size = new Vector2(SourceRectangle.Value.Width, SourceRectangle.Value.Height);
            // The centre origin makes Position the sprite's centre.
            Origin = Size / 2;
        }

        #endregion
    }
}
