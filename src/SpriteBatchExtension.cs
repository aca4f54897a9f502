/*
 * Extends SpriteBatch with drawing helpers for Sprite objects and styled text. The sprite
 * overloads all end in one Draw that takes a final color and position; the offset forms add their
 * offsets to the sprite position, and the shadow forms also shift by a shadow offset. DrawText
 * wraps and aligns text inside a rectangle and hands each line to DrawTextLine, which draws the
 * back-color copies for the chosen style before the front text. The Begin overload sets the
 * deferred, alpha-blended batch state with a transform matrix, as MainGame.Draw uses it.
 */
using BririNix;
using BririNix.Classes;
using BririNix.Classes.World;
using BririNix.Managers.Audio;
using BririNix.Managers.Input;
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using BririNix.Managers.Particles;

public static class SpriteBatchExtension
{
    /// <summary>
    /// Default draws only the front text, Bordered adds four diagonal back copies, BulgedIn adds
    /// one back copy at (2,2).
    /// </summary>
    public enum TextStyle
    {
        Default, Bordered, BulgedIn
    };

    public enum TextAlign
    {
        Left, Right, Center
    }

    /// <summary>
    /// Deferred mode draws in call order, so later calls cover earlier ones; the null arguments
    /// leave the other states at their defaults.
    /// </summary>
    public static void Begin(this SpriteBatch spriteBatch, Matrix matrix)
    {
        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, matrix);
    }

    public static void DrawShadow(this SpriteBatch spriteBatch, Sprite sprite, int offsetX = -10, int offsetY = 20, float drawOffsetX = 0, float drawOffsetY = 0)
    {
        // The default offsets place the shadow 10 units left of and 20 below the sprite.
        DrawShadow(spriteBatch, sprite, Constants.SHADOW_COLOR, offsetX, offsetY, drawOffsetX, drawOffsetY);
    }

    public static void DrawShadow(this SpriteBatch spriteBatch, Sprite sprite, Color shadow, int offsetX = -10, int offsetY = 20, float drawOffsetX = 0, float drawOffsetY = 0)
    {
        // Goes straight to the color-and-position Draw, so the shadow color is not multiplied by
        // Alpfa: a sprite at Alpfa 0.5 still gets a full 0.3-alpha shadow.
        Draw(spriteBatch, sprite, shadow, new Vector2(sprite.Position.X + offsetX, sprite.Position.Y + offsetY) + new Vector2(drawOffsetX, drawOffsetY));
    }

    public static void Draw(this SpriteBatch spriteBatch, Sprite sprite, float drawOffsetX = 0, float drawOffsetY = 0)
    {
        // Tints white by Alpfa, so Alpfa 0.5 draws the texture at half opacity.
        Draw(spriteBatch, sprite, Color.White * sprite.Alpfa, sprite.Position + new Vector2(drawOffsetX, drawOffsetY));
    }


    public static void Draw(this SpriteBatch spriteBatch, Sprite sprite, Color color, float drawOffsetX = 0, float drawOffsetY = 0)
    {
        // The given color is multiplied by Alpfa, unlike the shadow path.
        Draw(spriteBatch, sprite, color * sprite.Alpfa, sprite.Position + new Vector2(drawOffsetX, drawOffsetY) );
    }

    /// <summary>
    /// Every sprite overload ends here; a null sprite or texture draws nothing, and the layer depth
    /// is 0.
    /// </summary>
    public static void Draw(this SpriteBatch spriteBatch, Sprite sprite, Color color, Vector2 position)
    {
        if (sprite != null && sprite.Texture != null)
        {
            spriteBatch.Draw(sprite.Texture, position, sprite.SourceRectangle, color,
                sprite.Rotation, sprite.Origin, sprite.Scale, sprite.Effect, 0);
        }
    }

    /// <summary>
    /// Splits on newlines, then wraps each too-wide line at spaces to fit the rectangle width;
    /// lines are stacked from the rectangle top down. Sizes are measured at the given scale. Null
    /// or empty text draws nothing.
    /// </summary>
    public static void DrawText(this SpriteBatch spriteBatch, SpriteFont font, String text, Color backColor, Color frontColor, Vector2 scale, 
        Rectangle rectangle, TextAlign textAlign = TextAlign.Left, TextStyle textStyle = TextStyle.Bordered)
    {
        if (!string.IsNullOrEmpty(text))
        {
            var textLines = text.Split('\n');
            int textCount = 1;
            List<string> textToDraw = new List<string>();

            foreach (var line in textLines)
            {
                // A line narrower than the rectangle is kept whole; otherwise it is rebuilt word
                // by word.
                if (font.MeasureString(line).X * scale.X < rectangle.Width)
                {
                    textToDraw.Add(line);
                }
                else
                {
                    var words = line.Split(' ');
                    string temp = "";

                    foreach (var item in words)
                    {
                        // When the next word would pass the width, the collected words become a
                        // line and collection restarts; words are never split, so one wider than
                        // the rectangle overflows on its own line.
                        if (font.MeasureString(temp + " " + item).X * scale.X > rectangle.Width)
                        {
                            textToDraw.Add(temp);
                            temp = "";
                        }

                        // Each word is appended after a space, so wrapped lines begin with one.
                        temp += " " + item;
                    }

                    if (!string.IsNullOrEmpty(temp))
                    {
                        textToDraw.Add(temp);
                    }
                }
            }

            foreach (var item in textToDraw)
            {
                Vector2 measure = font.MeasureString(item);
                // Origin is the line's center in font units, which DrawString scales with the
                // text; the X values below place the center: left adds half the scaled width,
                // right subtracts it.
                Vector2 origin = measure / 2;
                measure *= scale;
                // textCount starts at 1, so line k is centered k scaled line heights below the
                // rectangle top; with 30-unit lines the first center sits at Y+30.
                Vector2 position = new Vector2(rectangle.X, rectangle.Y + measure.Y * textCount);

                switch (textAlign)
                {
                    case TextAlign.Left:
                        position.X = rectangle.X + measure.X / 2;
                        break;
                    case TextAlign.Right:
                        position.X = rectangle.X + rectangle.Width - measure.X / 2;
                        break;
                    case TextAlign.Center:
                        position.X = rectangle.X + rectangle.Width / 2;
                        break;
                }

                DrawTextLine(spriteBatch, font, item, backColor, frontColor, scale, 0, position, origin, textStyle);

                textCount++;
            }
        }   
    }

    public static void DrawTextLine(this SpriteBatch spriteBatch, SpriteFont font, String text, Color backColor, Color frontColor, Vector2 scale,
        float rotation, Vector2 position, Vector2 origin, TextStyle textStyle = TextStyle.Bordered)
    {
        // Border offset in font units, multiplied by the scale below so the outline grows with the
        // text.
        int borderSizeX = 3;

        switch (textStyle)
        {
            case TextStyle.BulgedIn:
                // The BulgedIn offset of (2,2) is not scaled.
                spriteBatch.DrawString(font, text, position + new Vector2(2, 2), backColor, rotation, origin, scale, SpriteEffects.None, 1);
                break;
            case TextStyle.Bordered:
                spriteBatch.DrawString(font, text, position + new Vector2(borderSizeX * scale.X, borderSizeX * scale.Y), backColor, rotation, origin, scale, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, text, position + new Vector2(-borderSizeX * scale.X, -borderSizeX * scale.Y), backColor, rotation, origin, scale, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, text, position + new Vector2(-borderSizeX * scale.X, borderSizeX * scale.Y), backColor, rotation, origin, scale, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, text, position + new Vector2(borderSizeX * scale.X, -borderSizeX * scale.Y), backColor, rotation, origin, scale, SpriteEffects.None, 1);
                break;
        }

        // The front text is drawn last so it covers the back copies; under the deferred mode set
        // by Begin, the layer depth of 1 does not change the order.
        spriteBatch.DrawString(font, text, position, frontColor, rotation, origin, scale, SpriteEffects.None, 1);
    }
}
