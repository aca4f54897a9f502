/*
 * Builds and runs the main menu: a pulsing logo, four navigation buttons that switch screens or
 * exit the game, and a column of smaller link buttons along the right edge that open web
 * addresses. Initialize loads every texture and wires each button's click delegate only on the
 * first activation, but it starts the menu music on every activation. Update and Draw must handle
 * both the four separately held navigation buttons and the list, because the navigation buttons
 * are never added to that list.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using BririNix.Managers.Screen;
using BririNix.Classes;
using BririNix.Classes.Effects.PhizicsEffects;
using BririNix.Helper;

namespace BririNix.Screens
{
	public class MenuScreen : Screen
	{
        private Sprite logoSprite;

        private JumpScaleEffect jumpEffectLogo;

        private Button btnPlay;
        private Button btnExit;
        private Button btnCredits;
        private Button btnScores;
        private Button btnBlog;
        private Button btnFB;
        private Button btnTW;
        private Button btnYoutube;
        private Button btnDaldetia;
        private Button btnOK;
        private Button btnMP;

        /// <summary>
        /// Holds only the right-edge link buttons. The four navigation buttons are updated and
        /// drawn by name instead, so adding one of them here as well would update and draw it twice
        /// per frame.
        /// </summary>
        private List<Button> buttons;

        public override void Initialize()
        {
            // Content loading and button setup happen only on the first activation; returning to
            // the menu later reuses the same objects.
            if (!isInit)
            {
                menuVisible = true;

                buttons = new List<Button>();

                logoSprite = new Sprite(MainGame.instance.content.Load<Texture2D>("Textures\\General\\logo"), new Vector2(MainGame.ScreenOrigin.X, 260));

                btnPlay = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnPlayDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnPlayFocused"), null, new Vector2(MainGame.ScreenOrigin.X, 640))
                { click = () => PlayClick() };

                btnScores = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnScoresDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnScoresFocused"), null, new Vector2(MainGame.ScreenOrigin.X, 740))
                { click = () => ScoresClick() };

                btnCredits = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnCreditsDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnCreditsFocused"), null, new Vector2(MainGame.ScreenOrigin.X, 820))
                { click = () => CreditsClick() };

                btnExit = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnExitDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\General\\btnExitFocused"), null, new Vector2(MainGame.ScreenOrigin.X, 900))
                { click = () => ExitClick() };

                // The logo pulses between its loaded scale and that scale plus 0.05 on both axes,
                // for example from 1.0 to 1.05.
                jumpEffectLogo = new JumpScaleEffect(logoSprite.Scale, logoSprite.Scale + new Vector2(.05f));

                // Link buttons are drawn at 80% size, and the same factor also scales their
                // offsets so the column stays proportional.
                Vector2 scaleSocial = new Vector2(.8f);

                // The column is anchored 44 pixels (55 × 0.8) in from the right edge of the
                // full-screen rectangle, and its first button sits at y 240 (300 × 0.8).
                float x = MainGame.fullScreenRectangle.X + MainGame.fullScreenRectangle.Width - 55 * scaleSocial.X;
                float y = 300 * scaleSocial.Y;

                buttons.Add(btnBlog = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\Social\\btnBlogDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\Social\\btnBlogFocused"), null, new Vector2(x, y), scale: scaleSocial)
                { click = () => BlogClick() });

                // Each following button reassigns y inside its constructor call, so positions
                // accumulate: btnFB at 312, btnTW at 384 and btnYoutube at 456, in steps of 72 (90
                // × 0.8).
                buttons.Add(btnFB = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\Social\\btnFBDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\Social\\btnFBFocused"), null, new Vector2(x, y = y + 90 * scaleSocial.Y), scale: scaleSocial)
                { click = () => FbClick() });

                buttons.Add(btnTW = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\Social\\btnTWDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\Social\\btnTWFocused"), null, new Vector2(x, y = y + 90 * scaleSocial.Y), scale: scaleSocial)
                { click = () => TwitterClick() });

                buttons.Add(btnYoutube = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\Social\\btnYoutubeDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\Social\\btnYoutubeFocused"), null, new Vector2(x, y = y + 90 * scaleSocial.Y), scale: scaleSocial)
                { click = () => YoutubeClick() });

                // A larger step of 112 (140 × 0.8) leaves a visible gap before this group, which
                // places btnOK at 568 and btnMP at 640.
                buttons.Add(btnOK = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\Social\\btnOKDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\Social\\btnOKFocused"), null, new Vector2(x, y = y + 140 * scaleSocial.Y), scale: scaleSocial)
                { click = () => OkClick() });

                buttons.Add(btnMP = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\Social\\btnMPDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\Social\\btnMPFocused"), null, new Vector2(x, y = y + 90 * scaleSocial.Y), scale: scaleSocial)
                { click = () => MpClick() });

                // This button steps 80 (100 × 0.8) down to 720 and, unlike the others, passes no
                // scale, so it keeps the Button default size.
                buttons.Add(btnDaldetia = new Button(MainGame.instance.content.Load<Texture2D>("Textures\\Social\\btnDaldetiaDefault"),
                    MainGame.instance.content.Load<Texture2D>("Textures\\Social\\btnDaldetiaFocused"), null, new Vector2(x, y = y + 100 * scaleSocial.Y))
                { click = () => DaldetiaClick() });

                base.Initialize();
            }

            // This call sits outside the guard, so the track is requested again each time the menu
            // is activated, including on returns from other screens.
            MainGame.audioManager.PlayMusic("cells", true);
        }

        private void BlogClick()
        {
            UrlHelper.OpenUrl(Constants.URL_BLOG);
        }

        private void TwitterClick()
        {
            UrlHelper.OpenUrl(Constants.URL_TWITER);
        }

        private void FbClick()
        {
            UrlHelper.OpenUrl(Constants.URL_FACEBOOK);
        }

        private void YoutubeClick()
        {
            UrlHelper.OpenUrl(Constants.URL_YOUTUBE);
        }

        private void DaldetiaClick()
        {
            UrlHelper.OpenUrl(Constants.URL_MAYZUSGAMES);
        }

        private void OkClick()
        {
            UrlHelper.OpenUrl(Constants.URL_OKPAY);
        }

        private void MpClick()
        {
            UrlHelper.OpenUrl(Constants.URL_MONEYPOLO);
        }

        private void PlayClick()
        {
            // The target screen is chosen by its class name taken from typeof, so renaming the
            // class does not leave a stale string here.
            MainGame.screenManager.ActivateScreenByName(typeof(GameScreen).Name);
        }

        private void ScoresClick()
        {
            MainGame.screenManager.ActivateScreenByName(typeof(ScoresScreen).Name);
        }

        private void ExitClick()
        {
            Exit();
        }

        private void CreditsClick()
        {
            MainGame.screenManager.ActivateScreenByName(typeof(CreditsScreen).Name);
        }

        private void Exit()
        {
            MainGame.instance.GameExit();
        }

		public override void Update(GameTime gameTime)
		{
            // The effect's current scale is applied before the finished check, so the frame that
            // ends a pulse still shows that pulse's final scale.
            logoSprite.Scale = jumpEffectLogo.Update(gameTime);

            foreach (var item in buttons)
            {
                item.Update(gameTime);
            }
            
            // Restarting the effect as soon as a run finishes keeps the logo pulsing for as long
            // as the menu is updated.
            if (jumpEffectLogo.Finished())
            {
                jumpEffectLogo.Run(0.02f, true, false);
            }

            // The navigation buttons are not in the list, so they need these explicit calls to
            // react to input.
            btnPlay.Update(gameTime);
            btnScores.Update(gameTime);
            btnExit.Update(gameTime);
            btnCredits.Update(gameTime);

			base.Update(gameTime);
		}

		public override void Draw(GameTime gameTime)
		{
            MainGame.spriteBatch.Draw(logoSprite, 0f, 0f);

            // The navigation buttons are drawn individually for the same reason, before the link
            // column that follows.
            btnPlay.Draw(gameTime);
            btnScores.Draw(gameTime);
            btnExit.Draw(gameTime);
            btnCredits.Draw(gameTime);
            
            foreach (var item in buttons)
            {
                item.Draw(gameTime);
            }

			base.Draw(gameTime);
		}
	}
}
