/*
 * Base for the visual effects: position, scale, rectangle and color are backed by private fields
 * with neutral defaults, and Update and Draw are empty for subclasses to override.
 */
using Microsoft.Xna.Framework;

namespace BririNix.Classes.Effects.VisibleEffects
{
    public class EffectBase
    {
        private Vector2 position = Vector2.Zero;
        public Color Color { get { return color; } set { color = value; } }
        /// <summary>
        /// Rectangle, Position and Scale are virtual so that a subclass such as Star can push new
        /// values into its own sprites when they are set.
        /// </summary>
        public virtual Rectangle Rectangle { get { return rectangle; } set { rectangle = value; } }
        public virtual Vector2 Position { get { return position; } set { position = value; } }
        public virtual Vector2 Scale { get { return scale; } set { scale = value; } }
        
        private Vector2 scale = Vector2.One;
        private Rectangle rectangle = Rectangle.Empty;
        private Color color = Color.White;

        public virtual void Update(GameTime gameTime) { }
        public virtual void Draw(GameTime gameTime) { }
    }
}
