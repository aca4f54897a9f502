/*
 * Shows the stored list of player results, with a button that returns to the main menu. Initialize
 * creates the title sprite and the button once, and it starts the menu music on every activation.
 * Draw writes one numbered line for each entry in the saved game status. It highlights the entry
 * whose zero-based index equals currentResult, which is public and static and so can be set from
 * outside before the switch to this screen.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using BririNix.Managers.Screen;
using BririNix.Classes;

namespace BririNix.Screens
{
    public class ScoresScreen : Screen
	{
        private Sprite titleSprite;

        private Button btnExit;
        /// <summary>
        /// Zero-based index of the row to highlight. The value -1 matches no row, because the
        /// compared index starts at 0.
        /// </summary>
        public static int currentResult = -1;
        
        public override void Initialize()
        {
            if (!isInit)
            {
                menuVisible = true;

                titleSprite = new Sprite(MainGame.instance.content.Load<Texture2D>("Textures\\General\\titleScores"), new Vector2(MainGame.ScreenOrigin.X, 60));

                btnExit = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnExitMenuDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnExitMenuFocused"),
                    null, new Vector2(MainGame.ScreenOrigin.X, 880))
                { click = () => ExitMenuClick() };
            }

            MainGame.audioManager.PlayMusic("cells", true);
        }

        private void ExitMenuClick()
        {
            MainGame.screenManager.ActivateScreenByName(typeof(MenuScreen).Name);
        }

        public override void Update(GameTime gameTime)
        {
            btnExit.Update(gameTime);

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            MainGame.spriteBatch.Draw(titleSprite, 0f, 0f);
            
            // The counter is one-based for display and placement: the first entry shows as "01."
            // at y 180 (120 + 60 × 1), and the next at 240.
            int counter = 1;

            foreach (var player in MainGame.gameStatusStorage.gameStatus.Players)
            {
                // The second colour is yellow for the row at index currentResult and white for all
                // other rows.
                MainGame.spriteBatch.DrawTextLine(MainGame.smallGameFont, String.Format("{0}. Level {1},  {2}", counter.ToString("00"), player.Level, player.Score), Color.Black * 0.5f,
                    currentResult == counter - 1 ? Color.Yellow : Color.White, new Vector2(1), 0, new Vector2(150, 120 + 60 * counter), Vector2.Zero, SpriteBatchExtension.TextStyle.BulgedIn);

                counter++;
            }

            btnExit.Draw(gameTime);

            base.Draw(gameTime);
        }
	}
}
