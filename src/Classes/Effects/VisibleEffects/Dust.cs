/*
 * Keeps ten copies of a dust texture sliding left and slightly down with a sine sway while their
 * opacity pulses up and down. Each one is reset at the right edge when it leaves the screen.
 * GetNewPosition seeds random positions in the constructor and reassigns position, speed, sway
 * step, opacity and size on every respawn. Motion is advanced per frame, not scaled by elapsed
 * time.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace BririNix.Classes.Effects.VisibleEffects
{
    public class Dust : EffectBase
    {
        public int particles = 10;
        public Vector2 speed = new Vector2(-1, 0.6f);
        List<EffectParticle> dustParticles;
        Random random = new Random();

        public Dust()
        {
            dustParticles = new List<EffectParticle>();

            for (int i = 0; i < particles; i++)
            {
                dustParticles.Add(GetNewPosition(
                    new EffectParticle(MainGame.instance.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Textures\Background\dust")),
                    true
                    ));
            }
        }

        public EffectParticle GetNewPosition(EffectParticle particle, bool isStart = false)
        {
            float yPosition = random.Next(MainGame.fullScreenRectangle.Y, MainGame.fullScreenRectangle.Height);
            float xPosition = isStart ? random.Next(MainGame.fullScreenRectangle.X, MainGame.fullScreenRectangle.Width) : MainGame.fullScreenRectangle.Width;

            particle.Position = new Vector2(xPosition, yPosition);

            // random.Next(1, 2) and random.Next(2, 3) each have a single possible result, so
            // acceleration is always 1 and speed is always (-1, 0.1).
            particle.acceleration = random.Next(1, 2);
            particle.speed = speed + new Vector2(0, -1f / random.Next(2, 3));
            // 3 divided by 1 to 9 gives a sway step from 3 down to about 0.33 degrees per frame.
            particle.a0Increment = 3f / random.Next(1, 10);

            // The step starts negative, so opacity first fades; it lies between -0.01 and about
            // -0.002 per frame.
            particle.alphaIncrement = -0.1f / random.Next(10, 50);

            // Scale is 2 divided by 1 to 6 (2, 1, about 0.67, 0.5, 0.4 or about 0.33), and the
            // starting alpha is 1 divided by 1 to 9.
            particle.Scale = new Vector2(2f / random.Next(1, 7));
            particle.alpha = 1f / random.Next(1, 10);
            
            return particle;
        }

        public override void Update(GameTime gameTime)
        {
            for (int i = 0; i < dustParticles.Count; i++)
            {
                dustParticles[i].Position += dustParticles[i].speed * dustParticles[i].acceleration;
                dustParticles[i].a0 += dustParticles[i].a0Increment;
                double angle = dustParticles[i].a0 * Math.PI / 180;

                double sin = Math.Sin(angle);
                dustParticles[i].Position += new Vector2((float)sin, 0);
                dustParticles[i].alpha += dustParticles[i].alphaIncrement;
                // The step flips only after alpha passes a bound, so alpha can overshoot by up to
                // one step before turning back: 0.005 with step -0.01 becomes -0.005, then climbs
                // back to 0.005.
                if (dustParticles[i].alpha >= 1f || dustParticles[i].alpha <= 0f)
                {
                    dustParticles[i].alphaIncrement *= -1;
                }

                // There is no margin below the screen, so dust respawns as soon as its top-left
                // passes the bottom edge; the left exit still waits 100 pixels.
                if (dustParticles[i].Position.Y > (MainGame.fullScreenRectangle.Y + MainGame.fullScreenRectangle.Height) ||
                    dustParticles[i].Position.X < (MainGame.fullScreenRectangle.X - 100))
                {
                    GetNewPosition(dustParticles[i]);
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            for (int i = 0; i < dustParticles.Count; i++)
            {
                // Dust is never rotated and is tinted white, scaled by its current alpha.
                MainGame.spriteBatch.Draw(
                    dustParticles[i].Texture,
                    dustParticles[i].Position,
                    dustParticles[i].SourceRectangle,
                    Color.White * dustParticles[i].alpha,
                    0,
                    Vector2.Zero,
                    dustParticles[i].Scale.X,
                    Microsoft.Xna.Framework.Graphics.SpriteEffects.None,
                    0);
            }
        }
    }
}
