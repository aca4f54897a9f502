/*
 * Holds one straight segment and draws it as a stretched middle texture plus a cap at each end,
 * all rotated to the segment's angle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace BririNix.Classes.Effects.VisibleEffects
{
    public class Line
    {
        public Vector2 A;
        public Vector2 B;
        public float Thickness;

        public Line() { }
        public Line(Vector2 a, Vector2 b, float thickness = 1.0f)
        {
            A = a;
            B = b;
            Thickness = thickness;
        }

        public void Draw(SpriteBatch spriteBatch, Color color, Texture2D texture, Texture2D cap)
        {
            Vector2 diff = B - A;
            float angle = (float)Math.Atan2(diff.Y, diff.X);

            // Thickness is divided by 8 to get the vertical scale, so a thickness of 8 draws the
            // textures at their own height.
            float th = Thickness / 8f;
            Vector2 capOrgin = new Vector2(cap.Width, cap.Height / 2f);
            Vector2 textureOrg = new Vector2(0, texture.Height / 2f);
            // The middle texture is anchored at its left-centre and stretched along x by the
            // segment length, so it starts at A and points toward B.
            Vector2 scale = new Vector2(diff.Length(), th);

            spriteBatch.Draw(texture, A, null, color, angle, textureOrg, scale, SpriteEffects.None, 0.0f);
            // The cap's origin is its right-centre edge, so at A it extends backward from the
            // segment; at B it is turned by π and extends past B.
            spriteBatch.Draw(cap, A, null, color, angle, capOrgin, th, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(cap, B, null, color, angle + MathHelper.Pi, capOrgin, th, SpriteEffects.None, 0.0f);
        }
    }
}
