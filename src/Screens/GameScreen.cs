/*
 * Hosts the game world. Initialize creates the world if needed and starts looping game music, and
 * Update and Draw pass each frame to the world before the base screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BririNix.Managers.Input;
using BririNix.Classes;
using BririNix.Managers.Screen;
using BririNix.Classes.World;

namespace BririNix.Screens
{
    public class GameScreen : Screen
    {
        /// <summary>
        /// The field is static, so one world is shared by all GameScreen instances. The null check
        /// in Initialize keeps an existing world instead of replacing it.
        /// </summary>
        public static World world;
		
		public override void Initialize ()
		{
			if (!isInit) {
                if (world == null)
                {
                    world = new World();
                }
                menuVisible = true;
                base.Initialize();
            }
            MainGame.audioManager.PlayMusic("game", true);
		}
		
		public override void Update (GameTime gameTime)
		{
            world.Update(gameTime);
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            world.Draw(gameTime);
            base.Draw(gameTime);
        }
    }
}
