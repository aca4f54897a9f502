/*
 * Implements a clickable sprite with default, focused and disabled textures for its body and an
 * optional icon, plus an optional centred title. Each visible Update picks textures from Enabled,
 * focus and isActive, and runs a jump-scale animation once per focus entry. A left click plays a
 * sound and latches; click fires only after the animation finishes, and only if the press started
 * inside the button. Draw renders shadow, body, icon and title at the scale the animation
 * produced. Titles are measured with MainGame.smallGameFont, so that font must be loaded before a
 * titled button is created.
 */
using BririNix.Classes.Effects.PhizicsEffects;
using BririNix.Managers.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BririNix.Classes
{
    public class Button : Sprite
    {
        #region Variables
        /// <summary>
        /// Half the measured title size, so the text is centred on the point it is drawn at.
        /// </summary>
        public Vector2 titleOrigin;
        public Vector2 iconPosition;
        public Vector2 titlePosition;
        /// <summary>
        /// Added to Position when the title is drawn; zero unless a caller sets it.
        /// </summary>
        public Vector2 titleOffset;

        private Texture2D btnTextureDefault;
        private Texture2D btnTextureFocused;
        private Texture2D btnTextureDisabled;

        private Texture2D iconTextureDefault;
        private Texture2D iconTextureFocused;
        private Texture2D iconTextureDisabled;
        private Texture2D iconTexture;

        public bool isFocused;
        public bool isActive;

        JumpScaleEffect jumpEffect;

        /// <summary>
        /// Set once the jump has started for the current focus, so it runs once per entry; cleared
        /// when focus is lost.
        /// </summary>
        bool enter;
        /// <summary>
        /// Latches a click until the jump finishes; while set, the button also counts as focused.
        /// </summary>
        bool clicked;

        public bool Enabled = true;
        public bool isVisible = true;

        public SpriteFont font = MainGame.smallGameFont;
        public Color textBorderColor = Color.Transparent;
        public Color activeTextColor = Color.White;
        public Color defaultTextColor = Color.White;

        bool shadowEnable = true;

        private string title = "";
        #endregion

        #region Delegates
        public delegate void CLick();
        /// <summary>
        /// Invoked on an accepted click; while null, clicks are not registered at all, so there is
        /// no sound and no input clearing.
        /// </summary>
        public CLick click; 
        #endregion

        #region Properties

        public void Initialize()
        {
            // Animates between the current Scale and Scale plus 0.1. Update writes the effect's
            // output back into Scale every visible frame, so a direct Scale change does not
            // persist; Initialize rebuilds the effect from the current Scale.
            jumpEffect = new JumpScaleEffect(Scale, Scale + new Vector2(0.1f));
        }

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                // An empty title keeps a zero origin; titlePosition changes only for a non-empty
                // title and copies Position at that moment.
                titleOrigin = new Vector2();
                if (!string.IsNullOrEmpty(Title))
                {
                    var titleSize = font.MeasureString(Title);
                    titleOrigin = titleSize / 2;
                    titlePosition = Position;
                }
            }
        }
        #endregion

        #region Constructors
        public Button(
                Texture2D _btnTextureDefault,
            Texture2D _btnTextureFocused = null,
            Texture2D _btnTextureDisabled = null,
            Vector2? _position = null,
            Texture2D _iconTextureDefault = null,
            Texture2D _iconTextureFocused = null,
            Texture2D _iconTextureDisabled = null,
            Vector2? _iconPosition = null,

            string _title = "",

            Sprite _parent = null,
            bool _enabled = true,
            bool _shadowEnable = true,
            Vector2? scale = null)
            : base(_btnTextureDefault, _position, _parent)
        {
            shadowEnable = _shadowEnable;
            titleOffset = Vector2.Zero;

            Position = _position ?? Vector2.Zero;

            btnTextureDefault = _btnTextureDefault;
            // A missing focused or disabled texture falls back to the default one, so each state
            // has a texture whenever the default does.
            btnTextureFocused = _btnTextureFocused ?? _btnTextureDefault;
            btnTextureDisabled = _btnTextureDisabled ?? _btnTextureDefault;
            SetTexture(_btnTextureDefault, _btnTextureFocused, _btnTextureDisabled);

            // Icons are optional; Draw skips the icon while iconTexture is null.
            SetIcon(_iconTextureDefault, _iconTextureFocused, _iconTextureDisabled, _iconPosition);

            shadowEnable = _shadowEnable;
            Enabled = _enabled;
            Title = _title;

            // Without scale, the Scale of 1 set by Sprite.Initialize stays.
            if (scale != null && scale.HasValue)
            {
                Scale = scale.Value;
            }

            Texture = btnTextureDefault;

            // Runs last, so the jump effect starts from the final Scale, including a scale
            // argument.
            Initialize();
        }

        public void SetTexture(Texture2D _btnTextureDefault, Texture2D _btnTextureFocused = null, Texture2D _btnTextureDisabled = null)
        {
            btnTextureDefault = _btnTextureDefault;
            btnTextureFocused = _btnTextureFocused ?? _btnTextureDefault;
            btnTextureDisabled = _btnTextureDisabled ?? _btnTextureDefault;
        }

        public void SetIcon(Texture2D _iconTextureDefault = null,
            Texture2D _iconTextureFocused = null,
            Texture2D _iconTextureDisabled = null,
            Vector2? _iconPosition = null)
        {
            // Draw subtracts this from Position, so positive values move the icon up and left of
            // the button's centre.
            iconPosition = _iconPosition ?? Vector2.Zero;

            iconTextureDefault = _iconTextureDefault;
            iconTextureFocused = _iconTextureFocused ?? _iconTextureDefault;
            iconTextureDisabled = _iconTextureDisabled ?? _iconTextureDefault;

            iconTexture = iconTextureDefault;
        }
        #endregion

        #region Methods
        public virtual void Update(GameTime gameTime)
        {
            if (isVisible)
            {
                if (Enabled)
                {
                    // Writes into the shared debug overlay every enabled frame, so
                    // Debug.Initialize must have run before the first Update.
                    Debug.Instance.Text = string.Format("enabled: {0}", Rectangle);

                    // A pending click keeps the button focused, so the press animation and check
                    // finish even if focus leaves.
                    if (this.Focused() || clicked)
                    {
                        isFocused = true;

                        if (!enter)
                        {
                            jumpEffect.Run(1.5f);
                            enter = true;
                        }

                        if (click != null)
                        {

                            // Latches the click, plays the sound and clears the input manager's
                            // state right after registering it.
                            if (MainGame.inputManager.MouseButtonWasClicked(MouseButtons.Left))
                            {
                                clicked = true;
                                MainGame.audioManager.PlaySound("bloop");
                                MainGame.inputManager.Clear();
                            }

                            // The callback waits for the jump to end. It is accepted only if the
                            // left press began inside Rectangle, so a press that started outside
                            // is dropped. Either way the latch resets.
                            if (clicked && jumpEffect.Finished())
                            {
                                var position = MainGame.inputManager.MouseButtonStartPoint(MouseButtons.Left);
                                bool accepted = Rectangle.Contains(position);
                                if (clicked)
                                {
                                    if (accepted)
                                    {
                                        click();
                                    }
                                    clicked = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        enter = false; isFocused = false;
                    }


                    // isActive gives the focused look without focus.
                    if (isFocused || isActive)
                    {
                        Texture = btnTextureFocused;
                        iconTexture = iconTextureFocused;
                    }
                    else
                    {
                        Texture = btnTextureDefault;
                        iconTexture = iconTextureDefault;
                    }
                }
                else
                {
                    // Only the textures change when disabled; the jump effect below still sets
                    // Scale.
                    Texture = btnTextureDisabled;
                    iconTexture = iconTextureDisabled;
                }

                Scale = jumpEffect.Update(gameTime);
            }
        }

        public virtual void Draw(GameTime gameTime)
        {
            if (isVisible)
            {
                // The shadow is drawn first so the body covers it.
                if (shadowEnable)
                {
                    MainGame.spriteBatch.DrawShadow(this);
                }

                MainGame.spriteBatch.Draw(this);

                if (iconTexture != null)
                {
                    // The icon's centre sits at Position - iconPosition and it scales about it.
                    Vector2 iconTexturePosition = Position - iconPosition;
                    // Centre origin, so the icon scales about its own middle.
                    Vector2 iconTextureOrigin = new Vector2(iconTexture.Width, iconTexture.Height) / 2;
                    MainGame.spriteBatch.Draw(
                         iconTexture,
                         iconTexturePosition,
                         null,
                         Color.White * Alpfa,
                         0.0f,
                         iconTextureOrigin,
                         Scale,
                         SpriteEffects.None,
                         0.0f);
                }
                if (!string.IsNullOrEmpty(Title))
                {
                    // The border colour is transparent by default, and the text colour switches to
                    // activeTextColor while focused; it is drawn at Position plus titleOffset, not
                    // titlePosition.
                    MainGame.spriteBatch.DrawTextLine(
                        font,
                        Title,
                        textBorderColor,
                        isFocused ? activeTextColor : defaultTextColor,
                        Scale,
                        0,
                        Position + titleOffset,
                        titleOrigin,
                        SpriteBatchExtension.TextStyle.Bordered
                        );
                }
            }

        }
        #endregion
    }
}
