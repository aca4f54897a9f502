/*
 * Shows one pop-up banner at a time over the game screen. Show picks the texture, text layout and
 * sound for a MessageType and resets the scale to zero. Update then grows the banner in, holds it
 * for the given milliseconds or until a click, and shrinks it out. While it is held, a
 * JumpScaleEffect pulses it slightly, and a Star backdrop and both text lines scale with it. Draw
 * renders only while isVisible is set, and the ad type adds a Continue button.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using BririNix.Classes.Effects.PhizicsEffects;
using BririNix.Classes.Effects.VisibleEffects;
using BririNix.Managers.Input;
using BririNix.Screens;
using BririNix.Helper;

namespace BririNix.Classes.Message
{
    /// <summary>
    /// Сообщения для игрока
    /// </summary>
    public class Message
    {

        #region Поля

        /// <summary>
        /// Show sets this; a click, the Continue button, leaving the game screen or the end of the
        /// shrink animation clear it.
        /// </summary>
        public bool isVisible;
        //модальное сообщение
        public bool isModal;
        
        //спрайт сообщения
        private Sprite message;
        //Все типы сообщений в игре
        private Texture2D violet, orange, green, black, evoSilver, evoGreen, evoOrange, evoViolet, silverPlus,greenPlus, orangePlus, violetPlus;
        //эффект быстрого появления и исчезновения
        private JumpScaleEffect jumpEffectScale;
        //текст сообщения
        private string text = string.Empty;
        //количество очков за прохождение уровня
        private string scores = string.Empty;
        //время показа сообщения
        private double time;
        //показывать сообщение до клика мышью или нет
        private bool waitForClick;
        //Текущий тип сообщения
        private MessageType currentMsgType;
        //Эффект звезда-вспышка за спрайтом
        private Star star;

        //Изображение выпавшей рекламы
        private Texture2D adMessage;

        /// <summary>
        /// Continue button, updated and drawn only for the ad message.
        /// </summary>
        private Button btnExit;

        //для текста сообщения
        private Vector2 textPosition, textScale, textOrigin, scoresPosition, scoresScale, scoresOrigin;
        #endregion

        #region Конструктор

        /// <summary>
        /// Loads every banner texture up front so Show only swaps Sprite.Texture. The sprite starts
        /// at scale zero, which keeps it invisible until Show and Update grow it, and the jump
        /// effect pulses between 1 and 1.05.
        /// </summary>
        public Message()
        {
            //Загрузка текстур
            violet = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgViolet");
            orange = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgOrange");
            green = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgGreen");
            black = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgBlack");
            evoSilver = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgEvoSilver");
            evoGreen = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgEvoGreen");
            evoOrange = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgEvoOrange");
            evoViolet = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgEvoViolet");
            silverPlus = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgNewSpellSilver");
            greenPlus = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgNewSpellGreen");
            orangePlus = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgNewSpellOrange");
            violetPlus = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgNewSpellViolet");
            adMessage = MainGame.instance.content.Load<Texture2D>(@"Textures\Messages\msgAD");
            //иницилизация сообщения
            message = new Sprite(violet) { Position = MainGame.ScreenOrigin , Scale = Vector2.Zero };
            //иницилизация звезды-эффекта
            star = new Star(MainGame.ScreenOrigin - new Vector2(0, 100), Vector2.Zero);
            //иницилизация эффекта полета сообщения
            jumpEffectScale = new JumpScaleEffect(Vector2.One, Vector2.One + new Vector2(0.05f));

            // Placed 365 pixels below the screen centre and wired to CloseClick.
            btnExit = new Button(MainGame.instance.content.Load<Texture2D>(@"Textures\Buttons\btnBigDefault"),
                MainGame.instance.content.Load<Texture2D>(@"Textures\Buttons\btnBigFocused"),
                null, new Vector2(MainGame.ScreenOrigin.X, MainGame.ScreenOrigin.Y + 365),
                null, null, null, null, "Continue", null, true, false)
            {
                click = CloseClick
            };
        }
        #endregion

        /// <summary>
        /// Hides the message and clears the input manager, as the left-click branch of Update does
        /// for ordinary messages.
        /// </summary>
        private void CloseClick()
        {
            isVisible = false;
            MainGame.inputManager.Clear();
        }

        #region ShowingMessage

        /// <summary>
        /// Показать сообщение
        /// </summary>
        /// <param name="_messageType"></param>
        /// <param name="_text"></param>
        /// <param name="_scores"></param>
        /// <param name="_time"></param>
        public void Show(MessageType _messageType, string _text = "", string _scores = "", double _time = 500, bool _isModal = false)
        {
            // A visible message blocks new ones unless the new one is an evolution type, which
            // replaces whatever is showing; e.g. a Green message arriving while a Violet one is
            // shown is dropped.
            if (isVisible && _messageType != MessageType.EvoSilver && _messageType != MessageType.EvoGreen &&
                    _messageType != MessageType.EvoOrange && _messageType != MessageType.EvoViolet)
                return;
            isModal = _isModal;

            //Время показа
            time = _time;

            //Сбросить эффекты
            message.Scale = Vector2.Zero;
            // Alpha goes back to fully opaque along with scale zero, so each show restarts the
            // grow-in from nothing.
            message.Alpfa = 1f;

            //Запомнить тип сообщения
            currentMsgType = _messageType;

            //Сбросить эффект полета
            jumpEffectScale.Reset();

            //Остановить сообщение
            if (waitForClick = (time <= 0))
            {
                //Установить время показа
                time = 1.0;
            }

            // A time of zero or less sets waitForClick, and time becomes 1 so Update stays in its
            // hold branch, where the decrement is skipped. The switch then picks texture, text,
            // layout and sound by type.
            switch (_messageType)
            {
                #region Evolution
                //Сообщение евалюции
                case MessageType.EvoSilver:
                        // Evolution banners carry no text of their own, so both strings are
                        // emptied and Draw skips the text passes; each tier plays its own
                        // evolution sound.
                        text = "";
                        scores = "";
                        message.Texture = evoSilver;
                        MainGame.audioManager.PlaySound("evolution");
                    break;
                case MessageType.EvoGreen:
                        text = "";
                        scores = "";
                        message.Texture = evoGreen;
                        MainGame.audioManager.PlaySound("evolution2");
                    break;
                case MessageType.EvoOrange:
                        text = "";
                        scores = "";
                        message.Texture = evoOrange;
                        MainGame.audioManager.PlaySound("evolution3");
                    break;
                case MessageType.EvoViolet:
                        text = "";
                        scores = "";
                        message.Texture = evoViolet;
                        MainGame.audioManager.PlaySound("evolution4");
                    break;
                #endregion
                #region Violet
                //Аметистовое сообщение
                case MessageType.Violet:
                        message.Texture = violet;
                        text = _text;
                        scores = "";
                        // Half the measured string is the origin, which centres the text on
                        // textPosition; violet text sits 100 pixels above the banner centre.
                        textOrigin = MainGame.bigGameFont.MeasureString(text) / 2f;
                        textPosition = message.Position - new Vector2(0, 100);
                        textScale = new Vector2(1f);
                        MainGame.audioManager.PlaySound("message");
                    break;
                #endregion
                #region Orange
                //Оранжевое сообщение
                case MessageType.Orange:
                        message.Texture = orange;
                        text = _scores;
                        scores = _text;
                        textOrigin = MainGame.bigGameFont.MeasureString(text) / 2f;
                        textPosition = message.Position + new Vector2(0, 20);
                        textScale = new Vector2(1f);

                        scoresOrigin = MainGame.smallGameFont.MeasureString(scores) / 2f;
                        scoresPosition = message.Position + new Vector2(0, 80);
                        // This 3x scale lasts only until the next Update, which copies
                        // message.Scale into both text scales.
                        scoresScale = new Vector2(3f);
                        MainGame.audioManager.PlaySound("message");
                    break;
                #endregion
                #region Green
                //Зеленое сообщение
                case MessageType.Green:
                        message.Texture = green;
                        // Green uses the same swapped layout as Orange and differs only in
                        // texture.
                        text = _scores;
                        scores = _text;
                        textOrigin = MainGame.bigGameFont.MeasureString(text) / 2f;
                        textPosition = message.Position + new Vector2(0, 20);
                        textScale = new Vector2(1f);

                        scoresOrigin = MainGame.smallGameFont.MeasureString(scores) / 2f;
                        scoresPosition = message.Position + new Vector2(0, 80);
                        scoresScale = new Vector2(3f);
                        MainGame.audioManager.PlaySound("message");
                    break;
                #endregion
                #region Black
                //Черное сообщение
                case MessageType.Black:
                        message.Texture = black;
                        text = _text;
                        scores = _scores;
                        textOrigin = MainGame.bigGameFont.MeasureString(text) / 2f;
                        textPosition = message.Position + new Vector2(0, 0);
                        textScale = new Vector2(1f);

                        scoresOrigin = MainGame.smallGameFont.MeasureString(scores) / 2f;
                        scoresPosition = message.Position + new Vector2(0, 60);
                        scoresScale = new Vector2(1f);
                        // Instead of a sound effect, Black stops the current music and starts the
                        // defeat track.
                        MainGame.audioManager.StopMusic();
                        MainGame.audioManager.PlayMusic("defeat");
                    break;
                #endregion
                #region New Spell
                // New-spell banners, like the evolution ones, draw no text.
                case MessageType.SilverPlus:
                        text = "";
                        scores = "";
                        message.Texture = silverPlus;
                        MainGame.audioManager.PlaySound("message");
                    break;
                case MessageType.GreenPlus:
                        text = "";
                        scores = "";
                        message.Texture = greenPlus;
                        MainGame.audioManager.PlaySound("message");
                    break;
                case MessageType.OrangePlus:
                        text = "";
                        scores = "";
                        message.Texture = orangePlus;
                        MainGame.audioManager.PlaySound("message");
                    break;
                case MessageType.VioletPlus:
                        text = "";
                        scores = "";
                        message.Texture = violetPlus;
                        MainGame.audioManager.PlaySound("message");
                    break;
                #endregion

                // The ad message draws no text either; Update and Draw add the Continue button for
                // it.
                case MessageType.AdMessage:
                    text = "";
                    scores = "";
                    message.Texture = adMessage;
                    MainGame.audioManager.PlaySound("message");
                    break;

            }

            //Показать сообщение
            isVisible = true;
            //Установить центр сообщения
            message.Origin = new Vector2(message.Texture.Width, message.Texture.Height) / 2f;
        }
        #endregion

        /// <summary>
        /// Runs one frame of the show cycle: grow from 0 to 1, hold while time is positive, then
        /// shrink to 0 and hide. Clicks and screen changes can cut this short in any phase.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (isVisible)
            {
                // Any current screen that is not a GameScreen hides the message at once, so it
                // does not stay up after leaving the game screen.
                if ((MainGame.screenManager.GetCurrentScreen() as GameScreen) == null)
                {
                    isVisible = false;
                    return;
                }


                if (currentMsgType == MessageType.AdMessage)
                {
                    // The button copies the banner's scale, so it grows, pulses and shrinks with
                    // it.
                    btnExit.Update(gameTime);
                    btnExit.Scale = message.Scale;
                }


                // A left click anywhere closes the message. For ordinary types, input is cleared
                // first; the ad type instead opens the URL held in Constants.
                if (MainGame.inputManager.MouseButtonWasClicked(MouseButtons.Left))
                {
                    if (currentMsgType != MessageType.AdMessage)
                    {
                        MainGame.inputManager.Clear();
                        isVisible = false;
                    }
                    else
                    {
                        UrlHelper.OpenUrl(Constants.URL_MAYZUSGAMES);
                        isVisible = false;
                    }
                }

                // Grow-in adds 10 per second (elapsed / 0.1). At 60 frames per second, scale
                // climbs about 0.167 a frame and reaches 1 in roughly 0.1 s.
                if (time > 0 && message.Scale.X < 1f)
                {
                    //Появление
                    message.Scale += new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds / 0.1f);
                }
                else if (time > 0)
                {
                    //ожидание
                    time -= waitForClick ? 0 : gameTime.ElapsedGameTime.TotalMilliseconds;
                    // Time above drops by elapsed milliseconds unless waitForClick is set; e.g.
                    // the default 500 ms holds for about 30 frames at 60 fps. Pinning scale to
                    // exactly 1 removes the grow-in overshoot and lets the equality test below
                    // start the pulse.
                    message.Scale = Vector2.One;
                }
                else
                {   
                    //Исчезновение
                    message.Scale -= new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds / 0.1f);
                    // Shrinking uses the same 10 per second rate; once X reaches zero the message
                    // hides.
                    if (message.Scale.X <= 0)
                        isVisible = false;
                }
                //полет сообщения
                if (message.Scale.X == 1)
                {
                    // The hold branch resets scale to 1 every frame, and the jump effect's value
                    // then replaces it. The effect is restarted whenever it finishes, so growing
                    // from 1 to 1.05 at 0.03 per second takes about 1.7 s each way.
                    if (jumpEffectScale.Finished())
                    {
                        jumpEffectScale.Run(0.03f, true);
                    }
                    message.Scale = jumpEffectScale.Update(gameTime);
                    
                    // The effect ends its shrink one step below min, so scale is clamped back to 1
                    // rather than dipping under full size.
                    if (message.Scale.X < 1f)
                    {
                        message.Scale = Vector2.One;
                    }
                }

                // Both text scales follow the banner's scale, which overrides the scales Show
                // assigned.
                textScale = scoresScale = message.Scale;

                //звезда
                star.Scale = message.Scale * 15f;
                // The star backdrop is scaled at 15 times the banner, so it grows, pulses and
                // shrinks in step with it.
                star.Update(gameTime);
            }
        }

        /// <summary>
        /// Draws back to front: star, banner, headline, smaller line, then the ad button on top; an
        /// empty string skips its text pass.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            if (isVisible)
            {
                //звезда
                star.Draw(gameTime);
                //рамка-сообщение
                MainGame.spriteBatch.Draw(message);
                if (!string.IsNullOrEmpty(text))
                {
                    //количество очков за прохождение уровня
                    MainGame.spriteBatch.DrawTextLine(MainGame.bigGameFont, text, Color.Black * 0.2f, Color.White, textScale, 0f, textPosition, textOrigin, SpriteBatchExtension.TextStyle.Bordered);
                }
                if (!string.IsNullOrEmpty(scores))
                {
                    //текст
                    MainGame.spriteBatch.DrawTextLine(MainGame.smallGameFont, scores, Color.Black * 0.2f, Color.White, scoresScale, 0f, scoresPosition, scoresOrigin, SpriteBatchExtension.TextStyle.Bordered);
                }

                if (currentMsgType == MessageType.AdMessage)
                {
                    btnExit.Draw(gameTime);
                }
            }
        }
    }
}
