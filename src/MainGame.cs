/*
 * Runs the game loop of a portrait game drawn on a fixed 768×1024 playfield that is scaled to the
 * back buffer. The constructor sizes the back buffer, derives the scale, letterbox offsets and
 * view matrix, and loads saved status. LoadContent then fills the static fonts, textures, managers
 * and screens that other code reaches through MainGame's static fields. Each frame, Update feeds
 * input first and freezes the screens and menu while the message box is shown, and Draw paints
 * everything in one matrix-transformed batch, from the background up to the message box. SaveGame
 * snapshots the current world and volumes into storage, and GameExit saves before quitting.
 */
using BririNix.Classes;
using BririNix.Classes.Menu;
using BririNix.Classes.Message;
using BririNix.Classes.MessageBox;
using BririNix.Classes.Storage;
using BririNix.Classes.World;
using BririNix.Managers.Audio;
using BririNix.Managers.Input;
using BririNix.Managers.Particles;
using BririNix.Managers.Screen;
using BririNix.Screens;
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MessageBox = BririNix.Classes.MessageBox.MessageBox;

namespace BririNix
{
    public class MainGame : Game
    {
        #region variables
        /// <summary>
        /// Set in the constructor so the single game object can be reached statically.
        /// </summary>
        public static MainGame instance;
        /// <summary>
        /// Uniform scale from native units to back-buffer pixels, set once in the constructor; both
        /// components hold the width ratio.
        /// </summary>
        public static Vector2 scale;
        /// <summary>
        /// Native-to-screen transform given to the sprite batch in Draw.
        /// </summary>
        public static Matrix matrix;
        public static MessageBox messageBox;
        
        public ContentManager content;

        public Texture2D cellsTexture;
        public Texture2D spellsTexture;
        public Texture2D networkTexture;
        public Texture2D stoneTexture;
        public Texture2D iceTexture;
        public Texture2D animalsTexture;
        public Texture2D animalsBackgroundTexture;

        public Texture2D starTexture;
        public Texture2D backgroundTexture;

        public static GraphicsDeviceManager graphics;

        public static SpriteBatch spriteBatch;
        public static ScreenManager screenManager;
        public static InputManager inputManager;
        public static AudioManager audioManager;
        public static GameStatusStorage gameStatusStorage;

        public static SpriteFont smallGameFont;
        public static SpriteFont verySmallGemeFont;
        public static SpriteFont bigGameFont;

        public static Menu menu;
        public static Message message;
        public static Help help;

        #region space begin
        public static bool fullScreen = true;
        public static bool mouseVisible = false;

        /// <summary>
        /// Native-space rectangle that covers the whole back buffer after the matrix, letterbox
        /// bands included; the background texture is stretched over it.
        /// </summary>
        public static Rectangle fullScreenRectangle = Rectangle.Empty;

        /// <summary>
        /// Native-space size of each letterbox band, computed in the constructor; the X value stays
        /// zero apart from rounding because the scale comes from the width.
        /// </summary>
        public static float mouseXOffset = 0;
        public static float mouseYOffset = 0;

        /// <summary>
        /// The playfield size from Constants.NATIVE_RESOLUTION; scaling and the mouse offsets rest
        /// on it.
        /// </summary>
        public static Vector2 NativeResolution = Constants.NATIVE_RESOLUTION;
        /// <summary>
        /// Center of the playfield; it must stay below NativeResolution, because static
        /// initializers run in textual order and an earlier one would read a zero vector.
        /// </summary>
        public static Vector2 ScreenOrigin = new Vector2(NativeResolution.X / 2, NativeResolution.Y / 2);

        public static Random rnd = new System.Random(DateTime.Now.Millisecond);
        #endregion
        #endregion

        #region space methods
        #region space Initialize
        public MainGame()
        {
            instance = this;
            graphics = new GraphicsDeviceManager(this);

            graphics.IsFullScreen = fullScreen;
            graphics.SupportedOrientations = DisplayOrientation.Portrait | DisplayOrientation.PortraitDown;

            IsMouseVisible = mouseVisible;

            // Swaps the preferred sizes when they describe landscape, so the back buffer is
            // portrait like the supported orientations.
            if (graphics.PreferredBackBufferHeight < graphics.PreferredBackBufferWidth)
            {
                int width = graphics.PreferredBackBufferWidth;
                graphics.PreferredBackBufferWidth = graphics.PreferredBackBufferHeight;
                graphics.PreferredBackBufferHeight = width;
            }

            graphics.ApplyChanges();

            Content.RootDirectory = "Content";

            content = Content;

            // The scale fits the playfield width and Vector2(float) copies it to both axes, so the
            // aspect is kept and any spare height becomes bands; for a 1080×1920 buffer it is
            // 1080/768 = 1.40625.
            scale = new Vector2(graphics.PreferredBackBufferWidth / NativeResolution.X);

            // Each offset is half the unused native space: for 1080×1920, 1920/1.40625 = 1365.33
            // native units of height, so offsetY = (1365.33 − 1024)/2 ≈ 170.67 while offsetX = 0.
            var offsetX = (graphics.PreferredBackBufferWidth / scale.X - NativeResolution.X) / 2;
            var offsetY = (graphics.PreferredBackBufferHeight / scale.Y - NativeResolution.Y) / 2;

            mouseXOffset = offsetX;
            mouseYOffset = offsetY;

            // Grows the playfield by the offsets on each side; for that buffer it becomes (0,
            // −170, 768, 1365) after truncation to ints.
            fullScreenRectangle = new Rectangle((int)(-offsetX), (int)(-offsetY), (int)(NativeResolution.X + (offsetX * 2)), (int)(NativeResolution.Y + (offsetY * 2)));
            // Moves the playfield center to the origin, scales, applies a zero rotation, then
            // moves to the back-buffer center; for 1080×1920, native (0,0) lands at (0,240) and
            // native (384,512) at (540,960).
            matrix = Matrix.CreateTranslation(-new Vector3(ScreenOrigin, 0)) *
                     Matrix.CreateScale(scale.X, scale.Y, 1) *
                     Matrix.CreateRotationZ(MathHelper.ToRadians(0)) *
                     Matrix.CreateTranslation(new Vector3(graphics.PreferredBackBufferWidth / 2, graphics.PreferredBackBufferHeight / 2, 0));

            // Status is loaded here, before LoadContent, which reads the player list and volumes
            // from it.
            gameStatusStorage = new GameStatusStorage();
            gameStatusStorage.Load();
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Made before Debug.Initialize, which receives it.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Debug.Initialize(spriteBatch, Content);

            // content and instance.content both refer to Content, so every load below shares one
            // manager.
            smallGameFont = content.Load<SpriteFont>(@"Font\Thickhead");
            verySmallGemeFont = content.Load<SpriteFont>(@"Font\ThickheadSmall");
            bigGameFont  = content.Load<SpriteFont>(@"Font\ThickheadBig");

            starTexture = instance.content.Load<Texture2D>(@"Textures\Effects\star");
            
            cellsTexture = instance.content.Load<Texture2D>(@"Textures\Game\cells");
            spellsTexture = instance.content.Load<Texture2D>(@"Textures\Game\spells");
            networkTexture  = instance.content.Load<Texture2D>(@"Textures\Game\network");

            stoneTexture = instance.content.Load<Texture2D>(@"Textures\Game\stone");
            iceTexture = instance.content.Load<Texture2D>(@"Textures\Game\ice");

            animalsTexture = instance.content.Load<Texture2D>(@"Textures\Game\animals");
            animalsBackgroundTexture = instance.content.Load<Texture2D>(@"Textures\Game\animalsbg");

            backgroundTexture = instance.content.Load<Texture2D>(@"Textures\Background\background");

            particleManager = new ParticlesManager();
            // particleController is assigned inside the Add call, so the field and the manager
            // hold the same controller.
            particleManager.Add(particleController = new ParticleController(instance.content.Load<Texture2D>(@"Textures\Effects\particles_snow"), 100, 0.01f, 0.5f, 1));

            background = new Background();

            // The input manager receives the scale computed in the constructor.
            inputManager = new InputManager(scale);
            audioManager = new AudioManager(Content);
            menu = new Menu();
            message = new Message();

            // Loaded status may have no player list; an empty one is put in before Sort runs.
            if (gameStatusStorage.gameStatus.Players == null)
                gameStatusStorage.gameStatus.Players = new List<Player>();

            gameStatusStorage.gameStatus.Sort();

            // An existing help object is kept; only its pointer sprite is replaced.
            if (help == null)
                help = new Help();

            help.pointer = new Sprite(instance.content.Load<Texture2D>(@"Textures\General\pointer"));

            messageBox = new MessageBox();

            // Volumes come from saved status before any sound or music is registered.
            audioManager.SetMusicVolume(gameStatusStorage.gameStatus.MusicVolume);
            audioManager.SetSoundVolume(gameStatusStorage.gameStatus.SoundVolume);

            audioManager.AddSound("bloop");

            audioManager.AddSound("message");

            audioManager.AddSound("shot");
            audioManager.AddSound("remove");

            audioManager.AddSound("evolution");
            audioManager.AddSound("evolution2");
            audioManager.AddSound("evolution3");
            audioManager.AddSound("evolution4");

            audioManager.AddSound("upgrade");

            audioManager.AddSound("spell1");
            audioManager.AddSound("spell2");
            audioManager.AddSound("spell3");
            audioManager.AddSound("spell4");

            audioManager.AddMusic("game");
            audioManager.AddMusic("cells");
            audioManager.AddMusic("defeat");

            // The screen manager is built last, after every static it could reach through MainGame
            // has been assigned; Initialize runs once all screens are added in this order.
            screenManager = new ScreenManager();
            screenManager.AddScreen(new LogoScreen());
            screenManager.AddScreen(new MenuScreen());
            screenManager.AddScreen(new SettingsScreen());
            screenManager.AddScreen(new ScoresScreen());
            screenManager.AddScreen(new GameScreen());
            screenManager.AddScreen(new CreditsScreen());
            screenManager.AddScreen(new HelpScreen());
            screenManager.Initialize();
        }
        #endregion

        public void SaveGame()
        {
            // With no world, only the volumes are saved and any stored WorldStatus is left as it
            // was.
            if (GameScreen.world != null)
            {
                // Each save replaces the stored WorldStatus with a fresh one.
                gameStatusStorage.gameStatus.WorldStatus = new WorldStatus();
                gameStatusStorage.gameStatus.WorldStatus.level = GameScreen.world.Level;
                gameStatusStorage.gameStatus.WorldStatus.scores = GameScreen.world.score;

                // Animal and spell state are read only when animals exist; spells are read under
                // the same check.
                if (World.animals != null)
                {
                    gameStatusStorage.gameStatus.WorldStatus.silverAnimalPercent = World.animals.silverAnimal.Percent;
                    gameStatusStorage.gameStatus.WorldStatus.greenAnimalPercent = World.animals.greenAnimal.Percent;
                    gameStatusStorage.gameStatus.WorldStatus.orangeAnimalPercent = World.animals.orangeAnimal.Percent;
                    gameStatusStorage.gameStatus.WorldStatus.violetAnimalPercent = World.animals.violetAnimal.Percent;

                    gameStatusStorage.gameStatus.WorldStatus.silverAnimalisActive = World.animals.silverAnimal.isEnabled;
                    gameStatusStorage.gameStatus.WorldStatus.greenAnimalisActive = World.animals.greenAnimal.isEnabled;
                    gameStatusStorage.gameStatus.WorldStatus.orangeAnimalisActive = World.animals.orangeAnimal.isEnabled;
                    gameStatusStorage.gameStatus.WorldStatus.violetAnimalisActive = World.animals.violetAnimal.isEnabled;

                    gameStatusStorage.gameStatus.WorldStatus.silverSpellCount = World.spells.silverSpell.Count;
                    gameStatusStorage.gameStatus.WorldStatus.greenSpellCount = World.spells.greenSpell.Count;
                    gameStatusStorage.gameStatus.WorldStatus.orangeSpellCount = World.spells.orangeSpell.Count;
                    gameStatusStorage.gameStatus.WorldStatus.violetSpellCount = World.spells.violetSpell.Count;

                    gameStatusStorage.gameStatus.WorldStatus.silverSpellisActive = World.spells.silverSpell.isEnabled;
                    gameStatusStorage.gameStatus.WorldStatus.greenSpellisActive = World.spells.greenSpell.isEnabled;
                    gameStatusStorage.gameStatus.WorldStatus.orangeSpellisActive = World.spells.orangeSpell.isEnabled;
                    gameStatusStorage.gameStatus.WorldStatus.violetSpellisActive = World.spells.violetSpell.isEnabled;
                }

            }

            // Volumes are saved in every case, then the whole status is written.
            gameStatusStorage.gameStatus.MusicVolume = audioManager.GetMusicVolume();
            gameStatusStorage.gameStatus.SoundVolume =  audioManager.GetSoundVolume();

            gameStatusStorage.Save();
        }

        public void GameExit()
        {
            // Saving runs first so the status is written before the game and its activity close.
            SaveGame();

            Exit();
            // Finishes the hosting Android activity after the game loop is told to exit.
            Game.Activity.Finish();
        }

        #region space Methods for Update and Draw

        protected override void UnloadContent()
        {

        }

        /// <summary>
        /// This field and the two below are assigned in LoadContent; Update and Draw use them, so
        /// both depend on LoadContent having run.
        /// </summary>
        public ParticleController particleController;

        private Background background;
        private ParticlesManager particleManager;

        protected override void Update(GameTime gameTime)
        {
            // The Back button on player one's pad exits from the menu screen and otherwise returns
            // to the previous screen; screens are matched by type name.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
            {
                if (screenManager.GetCurrentScreen().Name == typeof(MenuScreen).Name)
                {
                    GameExit();
                }
                else
                {
                    screenManager.ActivatePreviousScreen();
                }
            }

            // Input and background update every frame, before anything that reads input and
            // whether or not the message box is shown.
            inputManager.Update(gameTime);
            background.Update(gameTime);

            // While the message box is visible, screens and menu are frozen so it acts modally; it
            // still updates below so it can close.
            if (!messageBox.visible)
            {
                screenManager.Update(gameTime);
                menu.Update(gameTime);
              
            }

            messageBox.Update(gameTime);
            particleManager.Update(gameTime);
            message.Update(gameTime);

            Debug.Instance.Update(gameTime);

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // Clears to the background color before the stretched background texture is drawn over
            // it.
            GraphicsDevice.Clear(Constants.BACKGROUND_COLOR);

            // Everything in this batch passes through the native-to-screen matrix; with deferred
            // sorting, draw order is stacking order, so the message box ends up on top.
            spriteBatch.Begin(matrix);
            // Stretching the texture over fullScreenRectangle fills the letterbox bands as well as
            // the playfield.
            spriteBatch.Draw(backgroundTexture, fullScreenRectangle, Color.White);

            background.Draw(gameTime);
            screenManager.Draw(gameTime);
            particleManager.Draw(gameTime);

            menu.Draw(gameTime);
            message.Draw(gameTime);
            messageBox.Draw(gameTime);

            spriteBatch.End();

            // Debug output is drawn after End, outside the scaled batch, and only when visible;
            // its text is reset to the current touch state each frame.
            if (Debug.Instance.visible)
            {
                Debug.Instance.Text =   inputManager._currentTouchState.State.ToString();
                Debug.Instance.Draw(gameTime);
            }

            base.Draw(gameTime);
        }
        #endregion
        #endregion
    }
}
