/*
 * Provides a settings screen with toggles for music, sound and spell confirmation, plus buttons to
 * resume, restart, open help or return to the menu. Initialize loads textures and builds buttons
 * only while isInit is false, but starts the "cells" music on every call. Each toggle flips a
 * stored setting and swaps its checkbox button's texture; the icon and checkbox on a row share one
 * handler, so clicking either flips the same value. Update and Draw handle Restart and Resume only
 * when the previous screen was GameScreen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BririNix;
using BririNix.Managers.Screen;
using BririNix.Classes;

namespace BririNix.Screens
{
    public class SettingsScreen : Screen
    {
        Sprite titleSprite;
        Button btnResume, btnHelp, btnExit, btnRestart, btnSound, btnMusic, btnCbSound, btnCbMusic,
            btnSpellConfirmation, btnCbSpellConfirmation;
        /// <summary>
        /// Checkbox images shared by all three toggle rows; each row's current setting picks which
        /// one its checkbox button shows.
        /// </summary>
        Texture2D cbChecked, cbUncheked;

        public override void Initialize()
        {
            // When isInit is already true, the buttons from the earlier call are kept, and their
            // textures change only through the toggle handlers.
            if (!isInit)
            {
                menuVisible = false;
                titleSprite = new Sprite(MainGame.instance.content.Load<Texture2D>("Textures\\General\\titleSettings"), new Vector2(MainGame.ScreenOrigin.X, 60));

                cbChecked = MainGame.instance.content.Load<Texture2D>("Textures\\General\\rbChecked");
                cbUncheked = MainGame.instance.content.Load<Texture2D>("Textures\\General\\rbUnchecked");

                // Layout: each toggle row puts its icon at ScreenOrigin.X - 100 and its checkbox
                // at ScreenOrigin.X + 50, with rows at y 200, 300 and 400; navigation buttons sit
                // at ScreenOrigin.X from y 580 to 880, 100 apart.
                btnMusic = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\General\\icoMusuc"), null, null,
                    new Vector2(MainGame.ScreenOrigin.X - 100, 200)) { click = SetMusicVol };
                
                // The starting checkbox state comes from the audio manager: any volume above zero
                // shows as checked.
                btnCbMusic = new Button((MainGame.audioManager.GetMusicVolume() > 0) ? cbChecked : cbUncheked, null, null,
                    new Vector2(MainGame.ScreenOrigin.X + 50, 200)) { click = SetMusicVol };

                btnSound = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\General\\icoSound"), null, null,
                    new Vector2(MainGame.ScreenOrigin.X - 100, 300)) { click = SetSoundVol };
                
                btnCbSound = new Button((MainGame.audioManager.GetSoundVolume() > 0) ? cbChecked : cbUncheked, null, null,
                    new Vector2(MainGame.ScreenOrigin.X + 50, 300)) { click = SetSoundVol };

                btnSpellConfirmation = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnSpellConfirmDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnSpellConfirmFocused"), null,
                    new Vector2(MainGame.ScreenOrigin.X - 100, 400)) { click = SetSpellConfirmation };

                btnCbSpellConfirmation = new Button((MainGame.gameStatusStorage.gameStatus.SpellConfirmation) ? cbChecked : cbUncheked, null, null,
                    new Vector2(MainGame.ScreenOrigin.X + 50, 400)) { click = SetSpellConfirmation };

                btnResume = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnResumeDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnResumeFocused"), null,
                    new Vector2(MainGame.ScreenOrigin.X, 580)) { click = ResumeClick };

                btnRestart = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnRestartDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnRestartFocused"), null,
                    new Vector2(MainGame.ScreenOrigin.X, 680)) { click = RestartClick };

                btnHelp = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnHelpDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnHelpFocused"), null,
                    new Vector2(MainGame.ScreenOrigin.X, 780)) { click = HelpClick };

                btnExit = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnExitMenuDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnExitMenuFocused"), null,
                    new Vector2(MainGame.ScreenOrigin.X, 880)) { click = ExitMenuClick };

                // base.Initialize runs only inside this guard, after every button exists.
                base.Initialize();
            }

            // Runs on every activation, including when the setup above was skipped.
            MainGame.audioManager.PlayMusic("cells", true);
        }

        void SetSpellConfirmation()
        {
            // The flag is flipped first, so the texture chosen on the next line matches the new
            // value.
            MainGame.gameStatusStorage.gameStatus.SpellConfirmation = !MainGame.gameStatusStorage.gameStatus.SpellConfirmation;
            btnCbSpellConfirmation.SetTexture((MainGame.gameStatusStorage.gameStatus.SpellConfirmation) ? cbChecked : cbUncheked);
        }

        void SetSoundVol()
        {
            // Volume toggles between 0 and 1: any positive level, such as 0.5, becomes 0, and 0
            // becomes 1, so a partial level is not restored. The checkbox is then set from a fresh
            // read of the volume.
            MainGame.audioManager.SetSoundVolume((MainGame.audioManager.GetSoundVolume() > 0) ? 0 : 1);
            btnCbSound.SetTexture((MainGame.audioManager.GetSoundVolume() > 0) ? cbChecked : cbUncheked);
        }

        void SetMusicVol()
        {
            // Same on/off rule as the sound toggle, applied to music volume.
            MainGame.audioManager.SetMusicVolume((MainGame.audioManager.GetMusicVolume() > 0) ? 0 : 1);
            btnCbMusic.SetTexture((MainGame.audioManager.GetMusicVolume() > 0) ? cbChecked : cbUncheked);
        }

        void RestartClick()
        {
            // Does nothing when no world exists; otherwise the game screen is activated and then
            // StartNewGame is called on the shared static world.
            if (GameScreen.world != null)
            {
                MainGame.screenManager.ActivateScreenByName(typeof(GameScreen).Name);
                GameScreen.world.StartNewGame();
            }
        }

        void HelpClick()
        {
            MainGame.screenManager.ActivateScreenByName(typeof(HelpScreen).Name);
        }

        void ResumeClick()
        {
            // Returns to whichever screen opened settings, looked up by PrevSceen's name.
            MainGame.screenManager.ActivateScreenByName(PrevSceen.Name);
        }

        void ExitMenuClick()
        {
            MainGame.screenManager.ActivateScreenByName(typeof(MenuScreen).Name);
        }

        public override void Update(GameTime gameTime)
        {
            // Restart and Resume react only when settings were opened from GameScreen, compared by
            // type name; Draw makes the same check, so these buttons are neither shown nor
            // clickable from other screens.
            if (PrevSceen.Name == typeof(GameScreen).Name)
            {
                btnRestart.Update(gameTime);
                btnResume.Update(gameTime);
            }

            btnCbMusic.Update(gameTime);
            btnMusic.Update(gameTime);
            btnCbSound.Update(gameTime);
            btnSound.Update(gameTime);
            btnSpellConfirmation.Update(gameTime);
            btnCbSpellConfirmation.Update(gameTime);
            btnHelp.Update(gameTime);
            btnExit.Update(gameTime);

            // base.Update runs after every button has handled its input.
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            MainGame.spriteBatch.Draw(titleSprite);

            // Same previous-screen check as in Update, so the buttons that are drawn match the
            // ones that respond to clicks.
            if (PrevSceen.Name == typeof(GameScreen).Name)
            {
                btnRestart.Draw(gameTime);
                btnResume.Draw(gameTime);
            }

            btnCbMusic.Draw(gameTime);
            btnMusic.Draw(gameTime);
            btnCbSound.Draw(gameTime);
            btnSound.Draw(gameTime);
            btnSpellConfirmation.Draw(gameTime);
            btnCbSpellConfirmation.Draw(gameTime);
            btnHelp.Draw(gameTime);
            btnExit.Draw(gameTime);

            base.Draw(gameTime);
        }
    }
}
