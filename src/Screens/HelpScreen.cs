/*
 * Shows a pager of seven help images under a title, with a back button that returns to the screen
 * held in PrevSceen. Initialize loads the title, the button and the images and starts looping
 * music. Update moves to the next page on each left click, and Draw shows the current page.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BririNix.Classes;
using BririNix.Managers.Input;
using BririNix.Managers.Screen;

namespace BririNix.Screens
{
    public class HelpScreen : Screen
    {
        private Sprite titleSprite;
        private Button btnExit;

        private List<Texture2D> helpImages;
        /// <summary>
        /// Index into helpImages. It starts at 0 and stays between 0 and Count - 1 because Update
        /// wraps it.
        /// </summary>
        private int currentHelp;

        public override void Initialize()
        {
            if (!isInit)
            {
                menuVisible = false;
                titleSprite = new Sprite(MainGame.instance.content.Load<Texture2D>(@"Textures\General\titleHelp"), new Vector2(MainGame.ScreenOrigin.X, 60));

                btnExit = new Button(
                    MainGame.instance.content.Load<Texture2D>(@"Textures\General\btnBackDefault"),
                    MainGame.instance.content.Load<Texture2D>(@"Textures\General\btnBackFocused"),
                    null, new Vector2(MainGame.ScreenOrigin.X, 900))
                {
                    click = ExitMenuClick
                };

                helpImages = new List<Texture2D>();
                helpImages.Add(MainGame.instance.content.Load<Texture2D>(@"Textures\Help\help1"));
                helpImages.Add(MainGame.instance.content.Load<Texture2D>(@"Textures\Help\help2"));
                helpImages.Add(MainGame.instance.content.Load<Texture2D>(@"Textures\Help\help3"));
                helpImages.Add(MainGame.instance.content.Load<Texture2D>(@"Textures\Help\help4"));
                helpImages.Add(MainGame.instance.content.Load<Texture2D>(@"Textures\Help\help5"));
                helpImages.Add(MainGame.instance.content.Load<Texture2D>(@"Textures\Help\help6"));
                helpImages.Add(MainGame.instance.content.Load<Texture2D>(@"Textures\Help\help7"));
            }

            MainGame.audioManager.PlayMusic("cells", true);
        }


        private void ExitMenuClick()
        {
            // Unlike the credits screen, which always goes to the menu, this returns to the screen
            // held in PrevSceen.
            MainGame.screenManager.ActivateScreenByName(PrevSceen.Name);
        }


        public override void Update(GameTime gameTime)
        {
            btnExit.Update(gameTime);
            // Any left click advances the page wherever it lands, because the check does not test
            // the click position. With seven images the index runs from 0 to 6; a click on page 6
            // makes it 7, and the check resets it to 0.
            if (MainGame.inputManager.MouseButtonWasClicked(MouseButtons.Left))
            {
                currentHelp++;
                if (currentHelp > helpImages.Count - 1)
                {
                    currentHelp = 0;
                }
            }

            base.Update(gameTime);
        }


        public override void Draw(GameTime gameTime)
        {
            MainGame.spriteBatch.Draw(titleSprite);
            // Each page is drawn untinted with its top-left corner at (25, 120), below the title.
            MainGame.spriteBatch.Draw(helpImages[currentHelp], new Vector2(25, 120), Color.White);
            btnExit.Draw(gameTime);
            base.Draw(gameTime);
        }
    }
}
