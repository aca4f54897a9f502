/*
 * Shows a credits page: a title image, pairs of Wheat-coloured role headings and White entries, a
 * music attribution block and a closing legal block, plus one button that returns to the menu
 * screen. Initialize builds the title sprite and the button and starts looping music. Update
 * passes input to the button, and Draw paints everything each frame in a fixed order. A button
 * click reaches ExitMenuClick through the click delegate that is set when the button is built.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BririNix.Classes;
using BririNix.Managers.Input;
using BririNix.Classes.Effects.PhizicsEffects;
using BririNix.Managers.Screen;

namespace BririNix.Screens
{
    public class CreditsScreen : Screen
    {
        Sprite titleSprite;
        Button btnExit;

        public override void Initialize()
        {
            // Asset loading sits behind the isInit check, but the PlayMusic call below stays
            // outside it, so it runs on every call to Initialize.
            if (!isInit)
            {
                menuVisible = true;
                // The title is centred on ScreenOrigin.X, 60 pixels from the top.
                titleSprite = new Sprite(MainGame.instance.content.Load<Texture2D>(@"Textures\General\titleCredits"), new Vector2(MainGame.ScreenOrigin.X, 60));

                // The third texture is passed as null, and the button shares the title's centre
                // line at y 880. Its click delegate is set in the object initializer, so
                // ExitMenuClick runs when the button reports a click.
                btnExit = new Button(
                    MainGame.instance.content.Load<Texture2D>(@"Textures\General\btnExitMenuDefault"),
                    MainGame.instance.content.Load<Texture2D>(@"Textures\General\btnExitMenuFocused"),
                    null, new Vector2(MainGame.ScreenOrigin.X, 880))
                {
                    click = ExitMenuClick
                };
            }
            MainGame.audioManager.PlayMusic("cells", true);
        }

        private void ExitMenuClick()
        {
            // The target screen is looked up by the type's name, so renaming MenuScreen keeps this
            // string in step with the class.
            MainGame.screenManager.ActivateScreenByName(typeof(MenuScreen).Name);
        }

        public override void Update(GameTime gameTime)
        {
            // The button is updated before the base screen, so its click is handled within this
            // frame's Update.
            btnExit.Update(gameTime);
            base.Update(gameTime);
        }


        public override void Draw(GameTime gameTime)
        {
            // Draw order is the title, then the credit text, then the button, with base.Draw last.
            MainGame.spriteBatch.Draw(titleSprite);
            // Each role block is a heading in the very small font at x 80, with an entry in the
            // small font at x 150 that is 25 pixels lower. Blocks start 70 pixels apart: for
            // example, a heading at 150 and its entry at 175, then the next heading at 220. Every
            // line uses a bordered outline of black at 30% opacity.
            MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, "Development", Color.Black * 0.3f, Color.Wheat, Vector2.One, 0, new Vector2(80, 150), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);
            MainGame.spriteBatch.DrawTextLine(MainGame.smallGameFont, "Dorrolix Software Development sro", Color.Black * 0.3f, Color.White, Vector2.One, 0, new Vector2(150, 175), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);

            MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, "Producers", Color.Black * 0.3f, Color.Wheat, Vector2.One, 0, new Vector2(80, 220), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);
            MainGame.spriteBatch.DrawTextLine(MainGame.smallGameFont, "Ivan  Petrov  &  Oleg  Petrov", Color.Black * 0.3f, Color.White, Vector2.One, 0, new Vector2(150, 245), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);

            MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, "Director", Color.Black * 0.3f, Color.Wheat, Vector2.One, 0, new Vector2(80, 290), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);
            MainGame.spriteBatch.DrawTextLine(MainGame.smallGameFont, "Anna  Sidorova", Color.Black * 0.3f, Color.White, Vector2.One, 0, new Vector2(150, 315), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);

            MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, "Programming", Color.Black * 0.3f, Color.Wheat, Vector2.One, 0, new Vector2(80, 360), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);
            MainGame.spriteBatch.DrawTextLine(MainGame.smallGameFont, "Pavel Kuznetsov", Color.Black * 0.3f, Color.White, Vector2.One, 0, new Vector2(150, 385), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);

            MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, "Design", Color.Black * 0.3f, Color.Wheat, Vector2.One, 0, new Vector2(80, 430), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);
            MainGame.spriteBatch.DrawTextLine(MainGame.smallGameFont, "Maria Orlova", Color.Black * 0.3f, Color.White, Vector2.One, 0, new Vector2(150, 455), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);

            // The music block breaks that pattern: all its lines use the very small font at x 80.
            // After a 30 pixel gap below the heading, they step 25 pixels at a time from 550 to
            // 650.
            MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, "Music", Color.Black * 0.3f, Color.Wheat, Vector2.One, 0, new Vector2(80, 520), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);
            MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, "\"Pippin the Hunchback\" Kevin MacLeod (incompetech.com)", Color.Black * 0.3f, Color.White, Vector2.One, 0, new Vector2(80, 550), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);
            MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, "\"Thatched Villagers\" Kevin MacLeod (incompetech.com)", Color.Black * 0.3f, Color.White, Vector2.One, 0, new Vector2(80, 575), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);
            MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, "\"Folk Round\" Kevin MacLeod (incompetech.com)", Color.Black * 0.3f, Color.White, Vector2.One, 0, new Vector2(80, 600), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);
            MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, "Licensed under Creative Commons: By Attribution 3.0", Color.Black * 0.3f, Color.White, Vector2.One, 0, new Vector2(80, 625), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);
            MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, "http://creativecommons.org/licenses/by/3.0/", Color.Black * 0.3f, Color.White, Vector2.One, 0, new Vector2(80, 650), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);

            // The closing lines are in Wheat and step 20 pixels apart from 740 to 780, which is
            // tighter than the 25 pixel steps above.
            MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, "Copyright (c) 2015 Dorrolix Gaming Entertaiment Ltd.", Color.Black * 0.3f, Color.Wheat, Vector2.One, 0, new Vector2(80, 740), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);
            MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, "By the order of Dorrolix Gaming Entertaiment Ltd.", Color.Black * 0.3f, Color.Wheat, Vector2.One, 0, new Vector2(80, 760), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);
            MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, "Exclusive distribution: Dorrolix Software Distribution", Color.Black * 0.3f, Color.Wheat, Vector2.One, 0, new Vector2(80, 780), Vector2.Zero, SpriteBatchExtension.TextStyle.Bordered);

            // The button is drawn after the text, at y 880, well below the last text line at 780.
            btnExit.Draw(gameTime);

            base.Draw(gameTime);
        }

    }
}
