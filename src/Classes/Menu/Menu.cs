/*
 * Holds the settings button near the top-right corner, spins it slowly each frame and switches to
 * the settings screen when it is clicked. Update and Draw do nothing unless isVisible is set, and
 * the screen manager copies that flag from each screen it activates.
 */
using Microsoft.Xna.Framework;
using System;
using BririNix.Screens;
using Microsoft.Xna.Framework.Graphics;

namespace BririNix.Classes.Menu
{
    public class Menu
    {
        public bool isVisible;
        private Button btnSettings;

        public Menu()
        {
            this.btnSettings = new Button(MainGame.instance.content.Load<Texture2D>(@"Textures\Game\btnSettingsDefault"), MainGame.instance.content.Load<Texture2D>(@"Textures\Game\btnSettingsFocused"),
                null, new Vector2(MainGame.NativeResolution.X - 60, 60), null, null, null, null, "", null, true, false, new Vector2(1.2f))
                {click = SettingsClick};

        }

        private void SettingsClick()
        {
            // Sets PrevSceen explicitly because activation only fills it when it is empty, so
            // settings always returns to the screen it was opened from.
            var screen = MainGame.screenManager.GetScreenByName(typeof(SettingsScreen).Name);
            screen.PrevSceen = MainGame.screenManager.GetCurrentScreen();
            MainGame.screenManager.ActivateScreen(screen);
        }

        public void Update(GameTime gameTime)
        {
            if (isVisible)
            {
                btnSettings.Update(gameTime);
                float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Adds a quarter radian per second, so a full turn takes about 25 s; the modulo
                // keeps the angle below 2π.
                btnSettings.Rotation += (elapsed / 4);
                const float circle = (float)Math.PI * 2.0f;
                btnSettings.Rotation = btnSettings.Rotation % circle;
            }
        }

        public void Draw(GameTime gameTime)
        {
            if (isVisible)
            {
                btnSettings.Draw(gameTime);
            }
        }
    }
}
