/*
 * A Sprite placed at the origin on creation that carries the per-particle motion, spin and opacity
 * values the background effects read and change each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BririNix.Classes.Effects.VisibleEffects
{
    public class EffectParticle : Sprite
    {
        /// <summary>
        /// Angle in degrees, advanced by a0Increment each frame and fed to a sine for the sideways
        /// sway.
        /// </summary>
        public float a0;
        public float acceleration = 1;
        public Vector2 speed = Vector2.One;
        public float a0Increment = 1;
        public float alpha = 1;
        public float alphaIncrement = 0.01f;
        public float rotationIncrement = 1f;
        public Color color = Color.White;

        public EffectParticle(Texture2D _texture) : base(_texture, Vector2.Zero) { }
    }
}
