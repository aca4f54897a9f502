/*
 * Pulses a vector once per Run: each Update adds elapsed seconds times speed until X passes max,
 * then subtracts until X falls below min and run clears; an idle Update snaps it back to min.
 */
using Microsoft.Xna.Framework;

namespace BririNix.Classes.Effects.PhizicsEffects
{
    /// <summary>
    /// Эффект быстрого появления/исчезновения
    /// </summary>
    public class JumpScaleEffect : BaseEffect
    {
        public JumpScaleEffect(Vector2 _min, Vector2 _max)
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
                    // Only direction flips at the top, not run, so the same run carries on
                    // downward.
                    direction = effectResult.X <= max.X;
                }
                else
                {
                    effectResult -= new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds * speed);
                    run = effectResult.X >= min.X;
                }
            }
            else
            {
                direction = true;
                effectResult = min;
            }

            return base.Update(gameTime);
        }
    }
}
