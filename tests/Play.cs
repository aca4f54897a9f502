using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using BririNix;
using BririNix.Classes;
using BririNix.Classes.World;
using BririNix.Managers.Screen;
using BririNix.Screens;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BririNix.Tests
{
    /// <summary>
    /// Runs the real game in a window under Xvfb, as the launcher starts it, and plays a script
    /// inside its loop: the script yields a number of frames to wait, or another script to play
    /// first. Mouse and keys go through the X server with xdotool, as a player's do.
    /// </summary>
    public sealed class Play : DrawableGameComponent
    {
        private readonly Stack<IEnumerator<object>> scripts = new Stack<IEnumerator<object>>();
        private int frame;
        private int resumeFrame;
        private ExceptionDispatchInfo failure;

        public static string SaveFolder { get; private set; }

        public static string SaveFile
        {
            get { return Path.Combine(SaveFolder, "BririNix", "data.sav"); }
        }

        private Play(Game game, IEnumerable<object> script) : base(game)
        {
            scripts.Push(script.GetEnumerator());
        }

        /// <summary>
        /// A fresh storage folder, so no user's save is touched; a test may put a save in it first.
        /// </summary>
        public static void NewSaveFolder()
        {
            SaveFolder = Path.Combine(Path.GetTempPath(), "bririnix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(SaveFolder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", SaveFolder);
        }

        /// <summary>
        /// A fresh storage folder that holds the given save.
        /// </summary>
        public static void NewSaveFolder(string save)
        {
            NewSaveFolder();
            Directory.CreateDirectory(Path.GetDirectoryName(SaveFile));
            File.WriteAllText(SaveFile, save);
        }

        /// <summary>
        /// MonoGame takes the first thread that touches it as its UI thread, so every game of the
        /// test run is started on this one.
        /// </summary>
        private static readonly TaskFactory GameThread = new TaskFactory(new GameThreadScheduler());

        private sealed class GameThreadScheduler : TaskScheduler
        {
            private readonly System.Collections.Concurrent.BlockingCollection<Task> tasks = new System.Collections.Concurrent.BlockingCollection<Task>();

            public GameThreadScheduler()
            {
                new Thread(() => { foreach (var task in tasks.GetConsumingEnumerable()) TryExecuteTask(task); }) { IsBackground = true }.Start();
            }

            protected override void QueueTask(Task task) => tasks.Add(task);
            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => false;
            protected override IEnumerable<Task> GetScheduledTasks() => tasks;
        }

        public static Task OnGameThread(Action action)
        {
            return GameThread.StartNew(action);
        }

        /// <summary>
        /// Every game of the test run stays referenced: a finalized game would close its window
        /// under the one that is playing.
        /// </summary>
        public static readonly List<Game> Games = new List<Game>();

        public static void Run(Func<IEnumerable<object>> script, bool newSaveFolder = true)
        {
            OnGameThread(() => RunHere(script, newSaveFolder)).GetAwaiter().GetResult();
        }

        private static void RunHere(Func<IEnumerable<object>> script, bool newSaveFolder)
        {
            if (newSaveFolder)
                NewSaveFolder();

            // A new process would start with these empty.
            GameScreen.world = null;
            MainGame.help = null;
            World.lastCheckArea = 0;
            ScoresScreen.currentResult = -1;
            MainGame.fullScreen = false;
            MainGame.mouseVisible = true;

            Game.Activity = new BririNix.Activity();
            var game = new MainGame();
            Games.Add(game);
            var play = new Play(game, script());
            game.Components.Add(play);
            game.Run();
            play.failure?.Throw();
        }

        /// <summary>
        /// Frames are counted by draws: each one follows a pass of the window's event loop.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            frame++;
        }

        /// <summary>
        /// Runs the script up to its next wait. Waiting 0 frames resumes at the next update.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (failure != null || frame < resumeFrame)
                return;
            resumeFrame = int.MaxValue;
            try
            {
                while (scripts.Count > 0)
                {
                    var top = scripts.Peek();
                    if (!top.MoveNext())
                    {
                        scripts.Pop();
                        continue;
                    }
                    if (top.Current is IEnumerable<object> next)
                    {
                        scripts.Push(next.GetEnumerator());
                        continue;
                    }
                    resumeFrame = frame + (int)top.Current;
                    return;
                }
            }
            catch (Exception e)
            {
                failure = ExceptionDispatchInfo.Capture(e);
            }
            Game.Exit();
        }

        public static Screen Screen
        {
            get { return MainGame.screenManager.GetCurrentScreen(); }
        }

        public static World Playing
        {
            get { return GameScreen.world; }
        }

        public static void Xdotool(params string[] args)
        {
            var info = new ProcessStartInfo("xdotool") { RedirectStandardError = true };
            foreach (var arg in args)
                info.ArgumentList.Add(arg);
            using (var process = Process.Start(info))
                process.WaitForExit();
        }

        /// <summary>
        /// Moves the pointer over a point of the 768x1024 playfield.
        /// </summary>
        public static IEnumerable<object> Point(Vector2 point)
        {
            var bounds = MainGame.instance.Window.ClientBounds;
            var window = (point + new Vector2(MainGame.mouseXOffset, MainGame.mouseYOffset)) * MainGame.scale;
            Xdotool("mousemove", ((int)Math.Round(bounds.X + window.X)).ToString(), ((int)Math.Round(bounds.Y + window.Y)).ToString());
            yield return 3;
        }

        /// <summary>
        /// Presses and releases the left button over a point, some frames apart, and waits until a
        /// button's jump has ended and its click has run.
        /// </summary>
        public static IEnumerable<object> Click(Vector2 point, int after = 20)
        {
            yield return Point(point);
            Xdotool("mousedown", "1");
            yield return 3;
            Xdotool("mouseup", "1");
            yield return after;
        }

        public static IEnumerable<object> Click(float x, float y, int after = 20)
        {
            return Click(new Vector2(x, y), after);
        }

        public static IEnumerable<object> Key(string key, int after = 3)
        {
            Xdotool("keydown", key);
            yield return 3;
            Xdotool("keyup", key);
            yield return after;
        }

        /// <summary>
        /// A click on the logo skips its wait and opens the menu.
        /// </summary>
        public static IEnumerable<object> ToMenu()
        {
            yield return 2;
            yield return Click(MainGame.ScreenOrigin);
            Assert.IsType<MenuScreen>(Screen);
        }

        public static IEnumerable<object> ToGame()
        {
            yield return ToMenu();
            yield return Click(MainGame.ScreenOrigin.X, 640, 40);
            Assert.IsType<GameScreen>(Screen);
        }

        /// <summary>
        /// Skips the tutorial level with N and waits until the "Level 2" message has gone, since a
        /// shot is not taken while a message shows.
        /// </summary>
        public static IEnumerable<object> ToLevel2()
        {
            yield return ToGame();
            yield return Key("n", 60);
            Assert.Equal(2, Playing.Level);
            Assert.False(MainGame.message.isVisible);
        }

        /// <summary>
        /// The centre of a board cell, or of a collector strip's front rune for a coordinate one
        /// step outside the board.
        /// </summary>
        public static Vector2 Cell(int x, int y)
        {
            return new Vector2(x, y) * BririNix.Classes.World.World.cellSize + BririNix.Classes.World.World.worldOffset;
        }

        /// <summary>
        /// Lays out a board: each rune rests in its cell, as the runes of a generated level do.
        /// </summary>
        public static Cell[,] Board(params (int x, int y, CellColors color)[] runes)
        {
            var area = new Cell[BririNix.Classes.World.World.worldSizeX, BririNix.Classes.World.World.worldSizeY];
            foreach (var rune in runes)
                area[rune.x, rune.y] = Rune(rune.x, rune.y, rune.color);
            BririNix.Classes.World.World.area = area;
            return area;
        }

        public static Cell Rune(int x, int y, CellColors color)
        {
            return new Cell(color) { position = Cell(x, y), newposition = Cell(x, y) };
        }

        /// <summary>
        /// Sets the colour of the rune a collector strip fires next.
        /// </summary>
        public static void Load(int x, int y, CellColors color)
        {
            Playing.collectors[new Vector2(x, y)].cells[0].color = color;
        }

        /// <summary>
        /// Where to click a collector strip, named by its coordinate one step outside the board.
        /// </summary>
        public static Vector2 Strip(int x, int y)
        {
            var collector = Playing.collectors[new Vector2(x, y)];
            return collector.position - collector.direction * BririNix.Classes.World.World.cellOrigin;
        }

        /// <summary>
        /// Waits frame by frame until the condition holds, failing after ten seconds of frames.
        /// </summary>
        public static IEnumerable<object> Until(Func<bool> condition, int frames = 600)
        {
            while (!condition())
            {
                Assert.True(frames-- > 0, "the game never got there");
                yield return 1;
            }
        }

        public static T Field<T>(object owner, string name)
        {
            var type = owner.GetType();
            var field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            return (T)field.GetValue(owner);
        }
    }
}
