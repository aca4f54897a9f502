/*
 * Shows a splash logo that zooms while a five-second timer runs, then switches to the menu screen.
 * The timer callback runs off the game thread and only sets a volatile flag, and Update reads that
 * flag and makes the switch. A left click, Escape or Enter takes the same path early.
 */
using Microsoft.Xna.Framework;
using BririNix.Classes;
using Microsoft.Xna.Framework.Graphics;
using BririNix.Managers.Input;
using System.Timers;
using BririNix.Classes.Effects.PhizicsEffects;
using BririNix.Managers.Screen;

namespace BririNix.Screens
{
    public class LogoScreen : Screen
    {
        private Sprite logoSprite;
        private Timer timer;
        private ZoomEffect zoomEffect;
        /// <summary>
        /// Written by the timer thread and read by Update; volatile keeps Update from reading a
        /// stale value.
        /// </summary>
        private volatile bool timeElapsed;

        public override void Initialize()
        {
            if (!isInit)
            {
                menuVisible = false;

                logoSprite = new Sprite(MainGame.instance.content.Load<Texture2D>(@"Textures\General\dorrolix_logo"), MainGame.ScreenOrigin);

                // Zooms the logo between scale 1 and scale 2, and Update copies the current value
                // to the sprite every frame.
                zoomEffect = new ZoomEffect(new Vector2(1f), new Vector2(2f));

                timer = new Timer();
                // The interval is in milliseconds, so 5000 is five seconds.
                timer.Interval = 5000;
                timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
                timer.Start();

                zoomEffect.Run(0.1f, true, false);
                base.Initialize();
            }

            MainGame.audioManager.PlayMusic("cells", true);
        }


        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first keeps the repeating timer from firing again. The timer fires on a
            // thread-pool thread, so the screen switch is left to Update on the game thread.
            timer.Stop();
            timeElapsed = true;
        }


        public override void Update(GameTime gameTime)
        {
            if (MainGame.inputManager.MouseButtonWasClicked(MouseButtons.Left) || MainGame.inputManager.KeyWasReleased(Microsoft.Xna.Framework.Input.Keys.Escape) || MainGame.inputManager.KeyWasReleased(Microsoft.Xna.Framework.Input.Keys.Enter))
            {
                // Calling the handler directly reuses its stop-and-flag steps, so the check below
                // switches screens in this same frame.
                timer_Elapsed(null, null);
            }
            if (timeElapsed)
            {
                // The flag is cleared before switching so that a later Update does not repeat the
                // switch.
                timeElapsed = false;
                MainGame.screenManager.ActivateScreenByName(typeof(MenuScreen).Name);
            }
            logoSprite.Scale = zoomEffect.Update(gameTime);
            base.Update(gameTime);
        }


        public override void Draw(GameTime gameTime)
        {
            MainGame.spriteBatch.Draw(logoSprite);
            base.Draw(gameTime);
        }
    }
}
