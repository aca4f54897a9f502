/*
 * Shows a centered dialog panel in one of four colored textures, with Ok and Cancel buttons
 * underneath. Show picks the texture and makes the box visible. Update and Draw act only while it
 * is visible, so a hidden box neither draws nor reacts to clicks. Cancel is wired to Hide here,
 * while Ok gets no handler in this class and is reachable through its public field.
 */
using BririNix.Classes.World;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace BririNix.Classes.MessageBox
{
    public class MessageBox
    {
        public Button btnOk;
        public Button btnCancel;
        public bool visible;
        public int X;
        public int Y;
        public Cell Cell;
        public enum MessageBoxType
        { 
            Silver,
            Green,
            Orange,
            Violet
        }

        List<Button> buttons;

        Vector2 position;
        Vector2 size;
        Vector2 origin;

        Texture2D silverTexture;
        Texture2D greenTexture;
        Texture2D orangeTexture;
        Texture2D violetTexture;

        Texture2D currentTexture;
        
        public MessageBox()
        {
            // The origin is half the 730 by 631 size and the position is the screen origin, so the
            // panel texture is drawn centered on that point.
            size = new Vector2(730, 631);
            origin = size / 2;
            position = MainGame.ScreenOrigin;

            silverTexture = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgSmallSilver");
            greenTexture = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgSmallGreen");
            orangeTexture = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgSmallOrange");
            violetTexture = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgSmallViolet");
            currentTexture = silverTexture;
            buttons = new List<Button>();
            // Both buttons sit 230 units below the panel center, Ok 120 to the left and Cancel 120
            // to the right; because they are computed from position, position must be set first.
            buttons.Add(btnOk = new Button(MainGame.instance.content.Load<Texture2D>(@"Textures\Buttons\btnSmallDefault"),
                MainGame.instance.content.Load<Texture2D>(@"Textures\Buttons\btnSmallFocused"),
                null, new Vector2(position.X - 120, position.Y + 230), null, null, null, null, "Ok", null, true, true, null));
            buttons.Add(btnCancel = new Button(MainGame.instance.content.Load<Texture2D>(@"Textures\Buttons\btnSmallDefault"),
                MainGame.instance.content.Load<Texture2D>(@"Textures\Buttons\btnSmallFocused"),
                null, new Vector2(position.X + 120, position.Y + 230), null, null, null, null, "Cancel", null, true, true, null));
            btnCancel.click = CloseClick;
        }       

        private void CloseClick()
        {
            Hide();
        }

        public void Hide()
        {
            visible = false;
        }

        /// <summary>
        /// Every enum member maps to its own texture. Calling this while already visible only swaps
        /// the color.
        /// </summary>
        public void Show(MessageBoxType messageType)
        {
            switch (messageType)
            {
                case MessageBoxType.Silver:
                    currentTexture = silverTexture;
                    break;
                case MessageBoxType.Green:
                    currentTexture = greenTexture;
                    break;
                case MessageBoxType.Orange:
                    currentTexture = orangeTexture;
                    break;
                case MessageBoxType.Violet:
                    currentTexture = violetTexture;
                    break;
            }
            visible = true;
        }

        public void Update(GameTime gameTime)
        {
            if(visible)
            {
                // Buttons update in list order, Ok before Cancel.
                foreach(Button button in buttons)
                {
                    button.Update(gameTime);
                }
            }
        }

        public void Draw(GameTime gameTime)
        {
            if (visible)
            {
                // Drawn centered with scale one and no tint, before the buttons.
                MainGame.spriteBatch.Draw(currentTexture, position, null, Color.White, 0.0f, origin, Vector2.One, SpriteEffects.None, 0.0f);
                foreach (Button button in buttons)
                {
                    button.Draw(gameTime);
                }
            }
        }
    }
}
