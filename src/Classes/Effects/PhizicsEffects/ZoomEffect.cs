/*
 * Moves a vector one way per Run, growing toward max or shrinking toward min by elapsed seconds
 * times speed, and stops once X crosses that bound.
 */
using Microsoft.Xna.Framework;

namespace BririNix.Classes.Effects.PhizicsEffects
{
    /// <summary>
    /// Эффект зума
    /// </summary>
    public class ZoomEffect : BaseEffect
    {
        public ZoomEffect(Vector2 _min, Vector2 _max)
            : base(_min, _max)
        {
        }
        
        public override Vector2 Update(GameTime gameTime)
        {
            if (run)
            {
                if (direction)
                {
                    effectResult += new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds * speed);
                    // Run clears on the frame that crosses the bound, so the held result can sit
                    // up to one step past it.
                    run = effectResult.X <= max.X;
                }
                else
                {
                    effectResult -= new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds * speed);
                    run = effectResult.X >= min.X;
                }
            }

            return base.Update(gameTime);
        }
    }
}
