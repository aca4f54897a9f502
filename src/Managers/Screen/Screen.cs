/*
 * Defines a base screen with virtual lifecycle hooks and a manager that keeps screens unique by
 * class name and switches the active one. Activation removes the current screen, records it as the
 * new screen's previous screen only if none is set, initializes the new screen and copies its menu
 * flag to the global menu. Update and Draw are forwarded to the active screen alone. A null
 * screen, from an unknown name or an empty previous screen, leaves everything unchanged.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using BririNix.Screens;
using BririNix.Classes.Menu;

namespace BririNix.Managers.Screen
{
    public class Screen
    {
        public bool isInit = false;
        public Screen PrevSceen;
        public bool menuVisible = false;

        /// <summary>
        /// The name of a derived class, with the namespace omitted.
        /// For example, if this screen is a type "MyNamespace.Level1",
        /// its Name is "Level1".
        /// </summary>
        public string Name { get; private set; }

        public Screen()
        {
            Name = GetType().Name;
        }

        public virtual bool ShowSetScreen
        {
            get { return false; }
        }

        /// <summary>
        /// Sets isInit on the first call only; later calls change nothing.
        /// </summary>
        public virtual void Initialize()
        {
            if (!isInit)
            {
                isInit = true;
            }
        }

        public virtual void Remove()
        {
        }

        public virtual void Update(GameTime gameTime)
        {

        }

        public virtual void Draw(GameTime gameTime)
        {

        }
    }


    public class ScreenManager
    {
        Screen activeScreen;
        Screen ns;
        List<Screen> screens = new List<Screen>();
        double r;
        int increment = 100;

        int direction = 1;
        public float setscreenPos = MainGame.fullScreenRectangle.Width / 2;
        int offset;

        bool lastIteration = false;

        public ScreenManager()
        {
        }

        /// <summary>
        /// Ignores a screen whose class name is already registered, so a second instance of the
        /// same type is never added.
        /// </summary>
        public void AddScreen(Screen screen)
        {
            foreach (Screen a in screens)
            {
                if (a.Name == screen.Name)
                {
                    return;
                }
            }
            screens.Add(screen);
        }

        public Screen GetCurrentScreen()
        {
            return activeScreen;
        }

        public int GetScreensCount()
        {
            return screens.Count;
        }

        public Screen GetScreenByIndex(int index)
        {
            // The list indexer throws ArgumentOutOfRangeException for an index outside zero to
            // count minus one.
            return screens[index];
        }

        public Screen GetScreenByName(string name)
        {
            foreach (Screen a in screens)
            {
                if (a.Name == name)
                {
                    return a;
                }
            }
            return null;
        }

        public void ActivateScreen(Screen screen)
        {
            ActiveScreenInitialize(screen);
        }

        public void ActivateScreenByIndex(int index)
        {
            ActiveScreenInitialize(GetScreenByIndex(index));
        }

        public void ActivateScreenByName(string name)
        {
            ActiveScreenInitialize(GetScreenByName(name));
        }

        public void ActivatePreviousScreen()
        {
            ActiveScreenInitialize(activeScreen.PrevSceen);
        }

        /// <summary>
        /// Activates the first added screen only when nothing is active yet, so repeated calls
        /// don't switch screens.
        /// </summary>
        public void Initialize()
        {
            if (activeScreen == null && screens.Count > 0)
            {
                ActiveScreenInitialize(screens[0]);
            }
        }

        private void ActiveScreenRemove()
        {
            if (activeScreen != null)
            {
                activeScreen.Remove();
            }
        }

        private void ActiveScreenInitialize(Screen screen)
        {
            if (screen != null)
            {
                ActiveScreenRemove();
                // The first previous screen sticks. After A then B, B remembers A, and reaching B
                // later from C keeps A unless the caller sets PrevSceen itself, as the settings
                // button does.
                if (screen.PrevSceen == null)
                {
                    screen.PrevSceen = activeScreen;
                }
                screen.Initialize();
                // Menu visibility comes from the incoming screen's flag and is set before that
                // screen becomes active.
                MainGame.menu.isVisible = screen.menuVisible;
                activeScreen = screen;
            }
        }

        public void Update(GameTime gameTime)
        {
            if (activeScreen != null)
            {
                activeScreen.Update(gameTime);
            }
        }

        public void Draw(GameTime gameTime)
        {
            if (activeScreen != null)
            {
                activeScreen.Draw(gameTime);
            }
        }
    }

}
