/*
 * Keeps ten copies of one texture drifting left and down across the screen with a sideways sine
 * wobble and a slow spin. Each copy is recycled to the right edge once it leaves. GetNewPosition
 * both seeds the particles at random places in the constructor (isStart true) and respawns them
 * from Update, overwriting their motion values each time. Movement is applied per frame, not per
 * second, so drift speed follows the frame rate.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace BririNix.Classes.Effects.VisibleEffects
{
    public class Bulbs : EffectBase
    {
        public int particles = 10;
        public Vector2 speed = new Vector2(-0.8f, 0.6f);
        List<EffectParticle> bulbParticles;
        Random random = new Random();

        public Bulbs()
        {
            bulbParticles = new List<EffectParticle>();

            for (int i = 0; i < particles; i++)
            {
                bulbParticles.Add(GetNewPosition(
                    new EffectParticle(MainGame.instance.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Textures\Background\object")),
                    true
                    ));
            }
        }

        public EffectParticle GetNewPosition(EffectParticle particle, bool isStart = false)
        {
            // y is drawn from [fullScreenRectangle.Y, fullScreenRectangle.Height) with the upper
            // bound exclusive; x is random across the screen only on the first placement,
            // otherwise the particle re-enters at x = Width.
            float yPosition = random.Next(MainGame.fullScreenRectangle.Y, MainGame.fullScreenRectangle.Height);
            float xPosition = isStart ? random.Next(MainGame.fullScreenRectangle.X, MainGame.fullScreenRectangle.Width) : MainGame.fullScreenRectangle.Width;

            particle.Position = new Vector2(xPosition, yPosition);

            // random.Next(2, 5) yields 2, 3 or 4, so acceleration is 0.5, about 0.33 or 0.25, and
            // the vertical speed becomes 0.6 minus such a fraction: 0.1, about 0.27 or 0.35.
            particle.acceleration = 1f / random.Next(2, 5);
            particle.speed = speed + new Vector2(0, -1f / random.Next(2, 5));
            // Scale is 1.5, 0.75 or 0.5; a0Increment, the degrees added per frame, ranges from 5
            // down to about 0.56.
            particle.Scale = new Vector2(1.5f / random.Next(1, 4));
            particle.a0Increment = 5f / random.Next(1, 10);
            particle.alphaIncrement = 1f / random.Next(5, 50);
            // random.Next(1, 2) can only return 1, so alpha is always 1.
            particle.alpha = 1f / random.Next(1, 2);
            // random.Next(-1, 1) returns -1 or 0, so the spin direction is a coin flip; the
            // magnitude is 0.01, 0.005, about 0.0033 or 0.0025.
            particle.rotationIncrement = (0.01f / random.Next(1, 5)) * (random.Next(-1, 1) == 0 ? 1 : -1);

            return particle;
        }

        public override void Update(GameTime gameTime)
        {
            for (int i = 0; i < bulbParticles.Count; i++)
            {
                bulbParticles[i].Position += bulbParticles[i].speed * bulbParticles[i].acceleration;
                bulbParticles[i].a0 += bulbParticles[i].a0Increment;
                // a0 accumulates in degrees and is converted to radians here; its sine pushes at
                // most one pixel sideways per frame, which adds up to a back-and-forth sway on top
                // of the leftward drift.
                double angle = bulbParticles[i].a0 * Math.PI / 180;

                double sin = Math.Sin(angle);
                bulbParticles[i].Position += new Vector2((float)sin, 0);

                float timeSecondsElapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Each frame adds the frame's elapsed seconds plus rotationIncrement, so the base
                // turn is about 1 rad/s and the increment adds a small per-frame bias in either
                // direction.
                bulbParticles[i].Rotation += timeSecondsElapsed + bulbParticles[i].rotationIncrement;
                const float radiansInCircle = (float)(2 * Math.PI);
                bulbParticles[i].Rotation = bulbParticles[i].Rotation % radiansInCircle;

                // Recycling waits until a particle is 100 pixels below the bottom or 100 pixels
                // left of the screen; GetNewPosition changes the particle in place, so its return
                // value is not needed here.
                if (bulbParticles[i].Position.Y > (MainGame.fullScreenRectangle.Y + MainGame.fullScreenRectangle.Height + 100) ||
                    bulbParticles[i].Position.X < (MainGame.fullScreenRectangle.X - 100))
                {
                    GetNewPosition(bulbParticles[i]);
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            for (int i = 0; i < bulbParticles.Count; i++)
            {
                // The origin is the top-left corner, so the particle spins around that corner, and
                // only Scale.X is used, as a uniform scale.
                MainGame.spriteBatch.Draw(
                    bulbParticles[i].Texture,
                    bulbParticles[i].Position,
                    bulbParticles[i].SourceRectangle,
                    bulbParticles[i].color * bulbParticles[i].alpha,
                    bulbParticles[i].Rotation,
                    Vector2.Zero,
                    bulbParticles[i].Scale.X,
                    Microsoft.Xna.Framework.Graphics.SpriteEffects.None,
                    0);
            }
        }
    }
}
