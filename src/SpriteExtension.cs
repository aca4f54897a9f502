/*
 * Decides whether a sprite holds pointer focus, using two statics shared by all sprites.
 */
using BririNix;
using BririNix.Classes;
using BririNix.Managers.Input;
using Microsoft.Xna.Framework;
using System;
using System.Linq;

public static class SpriteExtension
{
    public static bool catchFocus;
    public static Sprite focusedSprite;

    /// <summary>
    /// True when the pointer is over the sprite and catchFocus is unset; with the button up the
    /// sprite claims focus and sets catchFocus, with it down only the current focusedSprite gets
    /// true. Once catchFocus is set, every later call returns false until other code clears it.
    /// </summary>
    public static bool Focused(this Sprite sprite)
    {
        bool result = false;
        bool isDown = MainGame.inputManager.MouseButtonIsDown(MouseButtons.Left);
      
        if (sprite.Rectangle.Contains(MainGame.inputManager.GetPointToScreen()) && !catchFocus)
        {
            if (isDown)
            {
                if (focusedSprite == sprite)
                {
                    result = true;
                }
            }
            else
            {
                catchFocus = true;
                result = true;
                focusedSprite = sprite;
            }
        }

        return result;
    }
}
