/*
 * Draws a short-lived jagged bolt between two points. CreateBolt arms a 400 ms timer and stores
 * the endpoints. While the timer runs, Update rebuilds the zigzag path from scratch every 50 ms
 * through Shot, so the bolt flickers, and Draw renders the current segments with the light and cap
 * textures. When the timer runs out, Update clears the segments and IsShotPossible turns true
 * again.
 */
using BririNix.Classes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace BririNix.Classes.Effects.VisibleEffects
{
    public class Lighting
    {
        private Texture2D light, cap;
        private List<Line> lines;
        /// <summary>
        /// Both timers count down in milliseconds: shotTimeLast is the bolt's remaining lifetime,
        /// and lastLightTime is the time left until the next reshape.
        /// </summary>
        private double shotTimeLast, shotTime = 400;
        private Vector2 source, dest;
        private float thickness;
        /// <summary>
        /// lastLightTime starts at 0, so the first Update after the first CreateBolt builds the
        /// path at once.
        /// </summary>
        private double lastLightTime, lightTime = 50;

        public Lighting(ContentManager content)
        {
            light = content.Load<Texture2D>(@"Textures\Game\lightingcenter");
            cap = content.Load<Texture2D>(@"Textures\Game\lightingcap");
            lines = new List<Line>();
        }

        public bool IsShotPossible()
        {
            return shotTimeLast <= 0;
        }

        static float Rand(float min, float max)
        {
            // Returns a uniform value in [min, max).
            return ((float)MainGame.rnd.NextDouble()) * (max - min) + min;
        }

        public void CreateBolt(Vector2 _source, Vector2 _dest, float _thickness)
        {
            shotTimeLast = shotTime;
            source = _source;
            dest = _dest;
            thickness = _thickness;
        }

        void Shot()
        {
            lines.Clear();
            Vector2 diff = dest - source;
            // This unit vector is at right angles to the bolt, and each point is pushed sideways
            // along it; source and dest must differ, because a zero-length diff cannot be
            // normalized.
            Vector2 dir = Vector2.Normalize(new Vector2(diff.Y, -diff.X));
            float dist = diff.Length();

            List<float> positions = new List<float>();
            positions.Add(0);

            // One random fraction per 4 pixels of length, plus the leading 0: a 100-pixel bolt
            // gets 25 fractions, sorted so the points run from source toward dest.
            for (int i = 0; i < dist / 4; i++)
                positions.Add(Rand(0, 1));

            positions.Sort();

            Vector2 prev = source;
            float prevDisplacement = 0;
            for (int i = 1; i < positions.Count; i++)
            {
                float pos = positions[i];

                // scale is the gap between neighbouring fractions times 5% of the length; with 100
                // pixels and an average gap of 0.04 it is 0.2.
                float scale = (dist * 0.05f) * (pos - positions[i - 1]);

                // Over the last 5% the envelope falls linearly from 1 to 0 (0.975 gives 0.5),
                // which draws the path onto dest.
                float envelope = pos > 0.95f ? 20 * (1 - pos) : 1;

                float displacement = Rand(-20, 20);
                // This equals prev + scale * (new - prev): the offset moves only part of the way
                // toward the fresh random value, so closely spaced points stay close and the line
                // does not jump wildly.
                displacement -= (displacement - prevDisplacement) * (1 - scale);
                displacement *= envelope;

                Vector2 point = source + pos * diff + displacement * dir;
                lines.Add(new Line(prev, point, thickness));

                prev = point;
                prevDisplacement = displacement;
            }

            // Closes the path exactly at dest, since the last random point usually sits short of
            // it.
            lines.Add(new Line(prev, dest, thickness));
        }

        public void Update(GameTime gameTime)
        {
            if (shotTimeLast <= 0)
            {
                lines.Clear();
                return;
            }

            if (lastLightTime <= 0)
            {
                Shot();
                lastLightTime = lightTime;
            }

            lastLightTime -= gameTime.ElapsedGameTime.TotalMilliseconds;
            shotTimeLast -= gameTime.ElapsedGameTime.TotalMilliseconds;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (shotTimeLast > 0)
            {
                foreach (Line line in lines)
                {
                    line.Draw(spriteBatch, Color.White, light, cap);
                }
            }
        }
    }
}
