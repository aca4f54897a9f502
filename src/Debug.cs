/*
 * Implements a singleton debug overlay toggled with F1. Initialize must run first to create
 * Instance with the batch and font. While visible, Update composes the current and previous screen
 * names, a frames-per-second count and the free Text. Draw counts frames and renders them in its
 * own Begin/End.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using BririNix;
using System;


public class Debug
{
    #region Variables
    public static Debug Instance;

    private string debugText = string.Empty;

    private string currentScreen = "-";
    private string previousScreen = "-";

    DateTime framesTime = DateTime.Now;
    private int frames;
    private int framesCount;

    public bool visible;

    SpriteBatch spriteBatch;
    SpriteFont font;
    #endregion

    #region Методы
    static public void Initialize(SpriteBatch _spriteBatch, ContentManager content)
    {
        Instance = new Debug()
        {
            spriteBatch = _spriteBatch,
            font = content.Load<SpriteFont>("Font\\Thickhead")
        };
    }

    #region Setters
    public string Text { get; set; }
    #endregion
    #endregion

    #region Основные методы
    public void Update(GameTime gameTime)
    {
        if (MainGame.inputManager.KeyWasReleased(Keys.F1))
        {
            visible = !visible;
        }

        if (visible)
        {
            var screen = MainGame.screenManager.GetCurrentScreen();
            if (screen != null)
            {
                currentScreen = screen.Name;

                if (screen.PrevSceen != null)
                    previousScreen = screen.PrevSceen.Name;
            }


            var frameTimespan = DateTime.Now - framesTime;
            // Frames are counted in Draw only while visible; about once a second the tally moves
            // into framesCount and restarts.
            if (frameTimespan.Seconds >= 1)
            {
                framesTime = DateTime.Now;
                framesCount = frames;
                frames = 0;
            }

            debugText = string.Format("CurrentScreen: {0}\r\nPrevScreen: {1}\r\nFPS: {2}\r\n{3}", currentScreen, previousScreen, framesCount, Text);
        }
    }

    public void Draw(GameTime gameTime)
    {
        if (visible)
        {
            frames++;

            // Uses its own Begin/End, so Draw must be called while no other Begin is open on this
            // batch.
            spriteBatch.Begin();
            spriteBatch.DrawString(font, debugText, new Vector2(10, 10), Color.Red);
            spriteBatch.End();
        }
    }
    #endregion
}
