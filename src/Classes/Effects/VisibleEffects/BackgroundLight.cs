/*
 * Builds six copies of the same spiral texture at fixed offsets from MainGame.mouseXOffset and
 * mouseYOffset, each with its own scale and spin rate. Update then only turns them, and Draw
 * renders them in list order. The spirals never move. Their rotation changes each frame in
 * proportion to elapsed time, so the spin speed does not depend on the frame rate.
 */
using BririNix.Classes;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace BririNix.Classes.Effects.VisibleEffects
{
    public class BackgroundLight : EffectBase
    {
        public int particles = 7;
        public Vector2 speed = new Vector2(-0.1f, -0.4f);
        Vector2 spiralOrigin;
        Random random = new Random();
        /// <summary>
        /// Filled once in the constructor and never resized; this list is the only state Update and
        /// Draw walk.
        /// </summary>
        List<EffectParticle> spiroParticles;

        public BackgroundLight()
        {
            spiroParticles = new List<EffectParticle>();

            //machinery
            EffectParticle spiroTemp0 = new EffectParticle(MainGame.instance.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Textures\Background\spiral"));
            // 5 / random.Next(1, 10) is integer division on a value from 1 to 9, so the starting
            // angle is only ever 5, 2, 1 or 0 radians: 5 / 3 gives 1, and any divisor from 5 up
            // gives 0.
            spiroTemp0.Rotation = 5 / random.Next(1, 10);
            spiroTemp0.Scale = new Vector2(1.0f);
            spiroTemp0.Position = new Vector2(MainGame.mouseXOffset + 40, MainGame.mouseYOffset + 224);
            spiroParticles.Add(spiroTemp0);

            EffectParticle spiroTemp1 = new EffectParticle(MainGame.instance.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Textures\Background\spiral"));
            spiroTemp1.Rotation = 5 / random.Next(1, 10);
            spiroTemp1.Scale = new Vector2(1.3f);
            spiroTemp1.Position = new Vector2(MainGame.mouseXOffset + 370, MainGame.mouseYOffset + 40);
            // This spiral and the next three set rotationIncrement; the first and last spirals
            // keep the EffectParticle default of 1 and so turn fastest.
            spiroTemp1.rotationIncrement = 0.5f;
            spiroParticles.Add(spiroTemp1);

            EffectParticle spiroTemp2 = new EffectParticle(MainGame.instance.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Textures\Background\spiral"));
            spiroTemp2.Rotation = 5 / random.Next(1, 10);
            spiroTemp2.Scale = new Vector2(0.8f);
            spiroTemp2.Position = new Vector2(MainGame.mouseXOffset + 724, MainGame.mouseYOffset + 270);
            spiroTemp2.rotationIncrement = 0.8f;
            spiroParticles.Add(spiroTemp2);

            EffectParticle spiroTemp3 = new EffectParticle(MainGame.instance.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Textures\Background\spiral"));
            spiroTemp3.Rotation = 5 / random.Next(1, 10);
            spiroTemp3.Scale = new Vector2(1.2f);
            spiroTemp3.Position = new Vector2(MainGame.mouseXOffset + 390, MainGame.mouseYOffset + 650);
            spiroTemp3.rotationIncrement = 0.5f;
            spiroParticles.Add(spiroTemp3);

            EffectParticle spiroTemp4 = new EffectParticle(MainGame.instance.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Textures\Background\spiral"));
            spiroTemp4.Rotation = 5 / random.Next(1, 10);
            spiroTemp4.Scale = new Vector2(0.8f);
            spiroTemp4.Position = new Vector2(MainGame.mouseXOffset + 53, MainGame.mouseYOffset + 1050);
            spiroTemp4.rotationIncrement = 0.5f;
            spiroParticles.Add(spiroTemp4);

            EffectParticle spiroTemp5 = new EffectParticle(MainGame.instance.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Textures\Background\spiral"));
            spiroTemp5.Rotation = 5 / random.Next(1, 10);
            spiroTemp5.Scale = new Vector2(0.8f);
            spiroTemp5.Position = new Vector2(MainGame.mouseXOffset + 550, MainGame.mouseYOffset + 900);
            spiroParticles.Add(spiroTemp5);
        }
        public override void Update(GameTime gameTime)
        {
            for (int i = 0; i < spiroParticles.Count; i++)
            {
                float timeSecondsElapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
                const float radiansInCircle = (float)(2 * Math.PI);

                // The spin rate is rotationIncrement / 2 radians per second: the default 1 gives
                // 0.5 rad/s, 0.8 gives 0.4 and 0.5 gives 0.25, about 25 seconds per full turn.
                spiroParticles[i].Rotation += timeSecondsElapsed / 2 * spiroParticles[i].rotationIncrement;
                // Wrapping at 2π keeps the angle bounded over long runs; with the positive
                // increments used here it stays in [0, 2π).
                spiroParticles[i].Rotation = spiroParticles[i].Rotation % radiansInCircle;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            for (int i = 0; i < spiroParticles.Count; i++)
            {
                MainGame.spriteBatch.Draw(spiroParticles[i]);
            }
        }
    }
}
