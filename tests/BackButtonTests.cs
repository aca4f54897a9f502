/*
 * Attaches a virtual SDL game controller, then opens Credits from the menu, presses Back to return
 * to the menu, and presses Back again to end the game. Attach and Back are scripts that the outer
 * script yields, so Play's runner steps through them frame by frame. Attach must run before Back,
 * because Back drives the controller handle that Attach opens. Detach sits in a finally block, so
 * the virtual device is removed even when an assertion inside the script throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using BririNix.Screens;
using Xunit;
using static BririNix.Tests.Play;

namespace BririNix.Tests
{
    /// <summary>
    /// No gamepad or phone is here: the Back button is pressed on a virtual game controller that
    /// the test attaches to SDL, which MonoGame reads as GamePad one.
    /// </summary>
    public class BackButtonTests
    {
        const string Sdl = "libSDL2-2.0.so.0";
        /// <summary>
        /// SDL's joystick type for a game controller, and the index of its Back button.
        /// </summary>
        const int GameControllerType = 1, BackButton = 4;

        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int type, int axes, int buttons, int hats);
        [DllImport(Sdl)] static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] static extern void SDL_JoystickClose(IntPtr joystick);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)] static extern void SDL_JoystickUpdate();

        static IntPtr controller;
        static int index;

        static IEnumerable<object> Attach()
        {
            // Returns the new device's index, and a negative number if SDL could not attach it.
            index = SDL_JoystickAttachVirtual(GameControllerType, 6, 15, 0);
            Assert.True(index >= 0);
            controller = SDL_JoystickOpen(index);
            // Five frames give MonoGame time to see the added device before GamePad one is
            // queried.
            yield return 5;
            Assert.True(Microsoft.Xna.Framework.Input.GamePad.GetCapabilities(0).IsConnected);
        }

        static void Detach()
        {
            SDL_JoystickClose(controller);
            SDL_JoystickDetachVirtual(index);
        }

        /// <summary>
        /// Held down for exactly one update, as a tap of the phone's back key is.
        /// </summary>
        static IEnumerable<object> Back()
        {
            // The virtual button's state is only picked up by SDL_JoystickUpdate, so each change
            // is followed by an update.
            SDL_JoystickSetVirtualButton(controller, BackButton, 1);
            SDL_JoystickUpdate();
            // Waiting 0 frames releases the button at the very next update, so exactly one update
            // sees it held.
            yield return 0;
            SDL_JoystickSetVirtualButton(controller, BackButton, 0);
            SDL_JoystickUpdate();
            // Twenty frames let the screen change before the caller checks it.
            yield return 20;
        }

        [Fact]
        public void BackReturnsToThePreviousScreenAndOnTheMenuExits()
        {
            // This stays true unless the script runs past the second Back. If that press ends the
            // game, the script is never resumed; if not, the script finishes and Play exits the
            // game itself.
            bool exited = true;
            try
            {
                Run(Script);
            }
            finally
            {
                Detach();
            }
            Assert.True(exited);
            // Ending the game from the menu writes the save, while the earlier Back to the menu
            // did not.
            Assert.True(File.Exists(SaveFile));

            IEnumerable<object> Script()
            {
                yield return Attach();
                yield return ToMenu();
                yield return Click(384, 820);
                Assert.IsType<CreditsScreen>(Screen);

                yield return Back();
                Assert.IsType<MenuScreen>(Screen);
                Assert.False(File.Exists(SaveFile));

                yield return Back();
                exited = false;
            }
        }
    }
}
