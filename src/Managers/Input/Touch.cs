/*
 * Wraps the touch panel in a small snapshot that holds only the first touch's position and state,
 * plus a static start point shared by all snapshots.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
namespace BririNix.Managers.Input
{
    public class TouchState
    {
        public TouchLocationState State;
        public Vector2 Position = Vector2.Zero;
        public bool needReset = true;
        public static Vector2 startPoint = Vector2.Zero;//if case it is mouse, it is must be zero
    }

    public class Touch
    {
        public static TouchState GetState()
        {
            TouchState state = new TouchState();
            TouchCollection touchState = TouchPanel.GetState();
            // With no touches, Position stays zero and State keeps its default, so InputManager
            // falls back to the mouse.
            if (touchState.Count > 0)
            {
                state.Position = touchState[0].Position;
                state.State = touchState[0].State;
            }
            return state;

        }
    }
}
