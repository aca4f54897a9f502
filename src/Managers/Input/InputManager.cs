using BririNix.Managers.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BririNix.Managers.Input
{
    public class InputManager
    {
        public class MouseButtonMap
        {
            public Func<MouseState, ButtonState> state;
            /// <summary>
            /// Set while the button is up, so the next press records a fresh start point exactly
            /// once.
            /// </summary>
            public bool needReset = false;
            public Vector2 startPoint = Vector2.Zero;
        }

        KeyboardState _priorKeyboardState;
        KeyboardState _currentKeyboardState;

        // mouse states
        MouseState _priorMouseState;
        MouseState _currentMouseState;

        // touch state
        TouchState _priorTouchState;
        public TouchState _currentTouchState;

        readonly IDictionary<Keys, TimeSpan> _keyHeldTimes;
        readonly IDictionary<MouseButtons, TimeSpan> _mouseButtonHeldTimes;

        readonly IDictionary<MouseButtons, MouseButtonMap> _mouseButtonMaps;
        private Vector2 _scale;
        /// <summary>
        /// While set, every query reports no input until a new key, button or touch press clears it
        /// in Update.
        /// </summary>
        private bool cleared = false;

        public InputManager(Vector2 scale)
        {
            _scale = scale;
            _mouseButtonMaps = new Dictionary<MouseButtons, MouseButtonMap>
            {
                {MouseButtons.Left, new MouseButtonMap{ state = (s) => { return s.LeftButton; }}},
                {MouseButtons.Right, new MouseButtonMap{ state = (s) => { return s.RightButton; }}},
                {MouseButtons.Middle, new MouseButtonMap{ state = (s) => { return s.MiddleButton;}}},
                {MouseButtons.Extra1, new MouseButtonMap{ state = (s) => { return s.XButton1;}}},
                {MouseButtons.Extra2, new MouseButtonMap{ state = (s) => { return s.XButton2;}}},
            };
            _keyHeldTimes = new Dictionary<Keys, TimeSpan>();
            // Pre-filled for every key so the held-time lookups and += in Update never miss.
            foreach (var key in Enum.GetValues(typeof(Keys))) _keyHeldTimes.Add((Keys)key, TimeSpan.Zero);

            _mouseButtonHeldTimes = new Dictionary<MouseButtons, TimeSpan>();
            foreach (var mouseButton in Enum.GetValues(typeof(MouseButtons))) _mouseButtonHeldTimes.Add((MouseButtons)mouseButton, TimeSpan.Zero);

            _priorKeyboardState = _currentKeyboardState = Keyboard.GetState();
            _priorMouseState = _currentMouseState = Mouse.GetState();
            _priorTouchState = _currentTouchState = Touch.GetState();
        }

        public void Clear()
        {
            cleared = true;
        }

        /// <summary>
        /// Determines if the specified key was pressed during the most recent call to Update().
        /// </summary>
        public bool KeyWasPressed(Keys key)
        {
            return _currentKeyboardState.IsKeyDown(key) && _priorKeyboardState.IsKeyUp(key) && !cleared;
        }

        /// <summary>
        /// Determines if the specified key has been held for the specified TimeSpan during
        /// the most recent call to Update().
        /// </summary>
        public bool KeyWasPressedFor(Keys key, TimeSpan timeSpan)
        {
            return GetElapsedHeldTime(key).CompareTo(timeSpan) >= 0 && !cleared;
        }

        /// <summary>
        /// Determines if all specified keys were pressed.
        /// </summary>
        public bool KeyWasPressedWithModifiers(Keys key, params Keys[] modifiers)
        {
            return KeyWasPressed(key) && modifiers.All(k => _currentKeyboardState.IsKeyDown(k)) && !cleared;
        }

        /// <summary>
        /// Determines if the specified key was released during the most recent call to Update().
        /// </summary>
        public bool KeyWasReleased(Keys key)
        {
            return _currentKeyboardState.IsKeyUp(key) && _priorKeyboardState.IsKeyDown(key) && !cleared;
        }

        /// <summary>
        /// Gets the total elapsed time that a key has been held during the most recent call to Update().
        /// </summary>
        public TimeSpan GetElapsedHeldTime(Keys key)
        {
            return _keyHeldTimes[key];
        }

        /// <summary>
        /// Gets the total elapsed time that a mouse button has been held during the most recent call to Update().
        /// </summary>
        public TimeSpan GetElapsedHeldTime(MouseButtons mouseButton)
        {
            return _mouseButtonHeldTimes[mouseButton];
        }

        public Vector2 MouseButtonStartPoint(MouseButtons button)
        {
            // A non-zero touch start point wins over the mouse; for mouse-only input it stays
            // zero.
            if (TouchState.startPoint != Vector2.Zero)
                return TouchState.startPoint;
            else
                return _mouseButtonMaps[button].startPoint;
        }


        /// <summary>
        /// Determines if the specified mouse button is down during the most recent call to Update()
        /// </summary>
        public bool MouseButtonIsDown(MouseButtons button)
        {
            // A touch counts as down only while moving, so a fresh press alone does not report
            // down.
            return _mouseButtonMaps[button].state(_currentMouseState) == ButtonState.Pressed && !cleared ||
                   _currentTouchState.State == Microsoft.Xna.Framework.Input.Touch.TouchLocationState.Moved && !cleared;
        }

        /// <summary>
        /// Determines if the specified mouse button is up during the most recent call to Update()
        /// </summary>
        public bool MouseButtonIsUp(MouseButtons button)
        {
            return _mouseButtonMaps[button].state(_currentMouseState) == ButtonState.Released && !cleared ||
                   _currentTouchState.State == Microsoft.Xna.Framework.Input.Touch.TouchLocationState.Released && !cleared;
        }

        /// <summary>
        /// Determines if the specified mouse button was pressed and released during the most recent call to Update()
        /// </summary>
        public bool MouseButtonWasClicked(MouseButtons button)
        {
            // A click is reported on release, not on press.
            return ButtonWasReleased(button);
        }

        /// <summary>
        /// Determines if the specified mouse button was clicked and also the specified modifier keys are pressed.
        /// </summary>
        public bool ButtonWasClickedWithKeyModifiers(MouseButtons button, params Keys[] modifierKeys)
        {
            return MouseButtonWasClicked(button) &&
                   modifierKeys.All(k => _currentKeyboardState.IsKeyDown(k)) && !cleared;
        }

        /// <summary>
        /// Determines if the specified mouse button was released during the most recent call to Update()
        /// </summary>
        public bool ButtonWasReleased(MouseButtons button)
        {
            return _mouseButtonMaps[button].state(_currentMouseState) == ButtonState.Released &&
                   _mouseButtonMaps[button].state(_priorMouseState) == ButtonState.Pressed && !cleared ||
                   _currentTouchState.State == Microsoft.Xna.Framework.Input.Touch.TouchLocationState.Released && !cleared;
        }

        /// <summary>
        /// Returns the number of clicks that the mouse wheel has scrolled during the most recent call to Update()
        /// </summary>
        public int GetDistanceScrolled()
        {
            return _currentMouseState.ScrollWheelValue - _priorMouseState.ScrollWheelValue;
        }

        /// <summary>
        /// Determines if the mouse wheel has scrolled up during the most recent call to Update()
        /// </summary>
        public bool MouseIsScrollingUp()
        {
            return _currentMouseState.ScrollWheelValue > _priorMouseState.ScrollWheelValue && !cleared;
        }

        /// <summary>
        /// Determines if the mouse wheel has scrolled down during the most recent call to Update()
        /// </summary>
        public bool MouseIsScrollingDown()
        {
            return _currentMouseState.ScrollWheelValue < _priorMouseState.ScrollWheelValue && !cleared;
        }

        public void Update(GameTime gameTime)
        {
            // Resets the shared focus flag at the start of each frame before anything claims it.
            SpriteExtension.catchFocus = false;
            _priorKeyboardState = _currentKeyboardState;
            _currentKeyboardState = Keyboard.GetState();

            foreach (var key in Enum.GetValues(typeof(Keys)))
            {
                if (_currentKeyboardState[(Keys)key] == KeyState.Down)
                {
                    _keyHeldTimes[(Keys)key] += gameTime.ElapsedGameTime;
                    // Any key held down lifts a pending Clear.
                    cleared = false;
                }
                else
                {
                    _keyHeldTimes[(Keys)key] = TimeSpan.Zero;
                }
            }

            _priorMouseState = _currentMouseState;
            _currentMouseState = Mouse.GetState();

            MouseButtonMap bMap;
            foreach (var button in Enum.GetValues(typeof(MouseButtons)))
            {
                bMap = _mouseButtonMaps[(MouseButtons)button];
                if (bMap.state(_currentMouseState) == ButtonState.Pressed)
                {
                    if (bMap.needReset)
                    {
                        bMap.needReset = false;
                        // Captured on the first pressed frame only, giving the drag origin.
                        bMap.startPoint = GetPointToScreen();
                    }
                    _mouseButtonHeldTimes[(MouseButtons)button] += gameTime.ElapsedGameTime;
                    cleared = false;
                }
                else
                {
                    bMap.needReset = true;
                    _mouseButtonHeldTimes[(MouseButtons)button] = TimeSpan.Zero;
                }
            }

            _priorTouchState = _currentTouchState;
            _currentTouchState = Touch.GetState();

            if (_currentTouchState.State == Microsoft.Xna.Framework.Input.Touch.TouchLocationState.Pressed)
            {
                if (_currentTouchState.needReset)
                {
                    _currentTouchState.needReset = false;
                    // Stored in the static field, so it outlives the per-frame TouchState objects.
                    TouchState.startPoint = GetPointToScreen();
                    cleared = false;
                }
            }
            else
            {
                _currentTouchState.needReset = true;
            }
        }

        public Vector2 GetPoint()
        {
            // A touch at zero counts as no touch and falls back to the mouse.
            if (_currentTouchState.Position != Vector2.Zero)
                return _currentTouchState.Position;
            else
                return new Vector2(_currentMouseState.X, _currentMouseState.Y);
        }

        public Vector2 GetPointToScreen()
        {
            // Converts device pixels to game coordinates: divides by the scale, then removes the
            // letterbox offset, e.g. (400,300) at scale 2 with offset (10,0) gives (190,150).
            return GetPoint() / _scale - new Vector2(MainGame.mouseXOffset, MainGame.mouseYOffset);
        }

    }
}
