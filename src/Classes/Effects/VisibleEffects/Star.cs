/*
 * Layers two sprites with the same star texture at one point and spins them in opposite directions
 * at a quarter radian per second each. The Position and Scale overrides copy each new value onto
 * both sprites, which keeps the pair aligned.
 */
using BririNix.Classes;
using Microsoft.Xna.Framework;
using System;

namespace BririNix.Classes.Effects.VisibleEffects
{
    public class Star : EffectBase
    {
        Sprite starleft, starright;

        public override Vector2 Position { get { return base.Position;  } set { base.Position = value; starleft.Position = Position; starright.Position = Position; } }
        public override Vector2 Scale { get { return base.Scale; } set { base.Scale = value; starleft.Scale = Scale; starright.Scale = Scale; } }

        public Star(Vector2 _position, Vector2 _scale)
        {
            starleft = new Sprite(MainGame.instance.starTexture, _position) { Scale = _scale };

            starright = new Sprite(MainGame.instance.starTexture, _position) { Scale = _scale };
            // Both sprites must exist before Position and Scale are assigned, because the
            // overridden setters write to them.
            Position = _position;
            Scale = _scale;
        }

        /// <summary>
        /// Declared without override, so a call through an EffectBase reference runs the empty base
        /// Update instead; the same holds for Draw.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            float timeSecondsElapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            starright.Rotation += timeSecondsElapsed / 4;
            starleft.Rotation -= timeSecondsElapsed / 4;
            const float radiansInCircle = (float)(2 * System.Math.PI);
            starright.Rotation = starright.Rotation % radiansInCircle;
            starleft.Rotation = starleft.Rotation % radiansInCircle;
        }

        public void Draw(GameTime gameTime)
        {
            MainGame.spriteBatch.Draw(starright);
            MainGame.spriteBatch.Draw(starleft);
        }
    }
}
