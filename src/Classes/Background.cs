/*
 * Groups the scene backdrop, a background light and bulbs, behind one Update/Draw pair that
 * forwards each frame to both parts in the same order.
 */
using BririNix.Classes.Effects.VisibleEffects;
using BririNix.Managers.Particles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BririNix.Classes
{
    public class Background
    {
        #region Variables
        BackgroundLight backgroundLight;
        Bulbs bulbs;
        Dust dust;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public Background()
        {
            backgroundLight = new BackgroundLight();
            bulbs = new Bulbs();
        }

        /// <summary>
        /// Update and draw
        /// <param name="gameTime"></param>
        /// </summary>
        #region Methods
        public void Update(GameTime gameTime)
        {
            backgroundLight.Update(gameTime);
            bulbs.Update(gameTime);
        }

        public void Draw(GameTime gameTime)
        {
            // The light is drawn first, so the bulbs render over it.
            backgroundLight.Draw(gameTime);
            bulbs.Draw(gameTime);
        }
        #endregion
    }
}
