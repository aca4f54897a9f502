/*
 * Draws through the game's sprite batch into an offscreen target the size of the playfield and
 * measures the ink that lands there. Render gives the inked bounds and the heights of bands of
 * inked rows. One test checks that scaled, right-aligned text wraps inside its rectangle. The
 * other checks that a button's icon stays centred and grows with the button's scale.
 */
using System;
using System.Collections.Generic;
using BririNix.Classes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static BririNix.Tests.Play;

namespace BririNix.Tests
{
    public class DrawingTests
    {
        /// <summary>
        /// Draws into a playfield-sized target through the game's sprite batch and returns the
        /// bounds of what was drawn, and the height of each band of rows that holds ink.
        /// </summary>
        private static (Rectangle bounds, List<int> bands) Render(Action draw)
        {
            var device = MainGame.instance.GraphicsDevice;
            int width = (int)MainGame.NativeResolution.X, height = (int)MainGame.NativeResolution.Y;
            var pixels = new Color[width * height];
            using (var target = new RenderTarget2D(device, width, height))
            {
                device.SetRenderTarget(target);
                // Clearing to transparent makes every pixel with nonzero alpha count as ink.
                device.Clear(Color.Transparent);
                MainGame.spriteBatch.Begin();
                draw();
                MainGame.spriteBatch.End();
                // Switches back to the back buffer before the target's pixels are read out.
                device.SetRenderTarget(null);
                target.GetData(pixels);
            }

            // These start past the far edges. If nothing is drawn they stay there, and the result
            // is Rectangle(width, height, -width, -height).
            int left = width, top = height, right = -1, bottom = -1;
            var bands = new List<int>();
            int band = 0;
            for (int y = 0; y < height; y++)
            {
                bool ink = false;
                for (int x = 0; x < width; x++)
                {
                    if (pixels[y * width + x].A == 0)
                        continue;
                    ink = true;
                    left = Math.Min(left, x);
                    right = Math.Max(right, x);
                    top = Math.Min(top, y);
                    bottom = Math.Max(bottom, y);
                }
                // A band is a run of inked rows, and it is recorded at the first blank row after
                // it. For example, ink on rows 10 to 14 and none on row 15 adds 5. A band that
                // reaches the bottom row is never added.
                if (ink)
                    band++;
                else if (band > 0)
                {
                    bands.Add(band);
                    band = 0;
                }
            }
            // Adding 1 counts both the first and the last inked pixel. Ink from x 100 to 399 gives
            // a width of 300.
            return (new Rectangle(left, top, right - left + 1, bottom - top + 1), bands);
        }

        [Fact]
        public void ScaledTextWrapsAndStaysInsideItsRectangle()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                // Lets the game run two frames, as ToMenu does, before its font and sprite batch
                // are used here.
                yield return 2;
                var font = MainGame.smallGameFont;
                var rectangle = new Rectangle(100, 100, 300, 900);
                var (bounds, bands) = Render(() => MainGame.spriteBatch.DrawText(font, "one two three four five six seven", Color.Transparent, Color.White,
                    new Vector2(2), rectangle, SpriteBatchExtension.TextAlign.Right, SpriteBatchExtension.TextStyle.Default));

                Assert.InRange(bounds.Left, rectangle.Left, rectangle.Right);
                // The bound's Right is one past its last inked column, so one extra pixel is
                // allowed.
                Assert.InRange(bounds.Right, rectangle.Left, rectangle.Right + 1);
                Assert.InRange(bounds.Top, rectangle.Top, rectangle.Bottom);
                // Lines two font lines apart stand clear of each other.
                Assert.True(bands.Count > 1);
                // At scale 2 one wrapped line is at most two line spacings tall, so a taller band
                // would mean two lines had merged.
                Assert.All(bands, band => Assert.InRange(band, 1, font.LineSpacing * 2));
            }
        }

        [Fact]
        public void AButtonsIconIsCentredOnItAndScalesWithIt()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return 2;
                // A 1x1 transparent texture as the button face, so only the icon leaves ink.
                var blank = new Texture2D(MainGame.instance.GraphicsDevice, 1, 1);
                blank.SetData(new[] { Color.Transparent });
                var icon = MainGame.instance.content.Load<Texture2D>(@"Textures\Game\stone");
                var button = new Button(blank, _position: new Vector2(384, 512), _iconTextureDefault: icon, _shadowEnable: false);
                // A jump scales the button, and its icon with it.
                button.Scale = new Vector2(1.1f);

                var (bounds, _) = Render(() => button.Draw(new GameTime()));

                // One pixel either way allows for rounding about the centre (384, 512).
                Assert.InRange(bounds.Center.X, 383, 385);
                Assert.InRange(bounds.Center.Y, 511, 513);
                // The drawn icon is 1.1 times its texture's width, within two pixels.
                Assert.InRange(bounds.Width, icon.Width * 1.1f - 2, icon.Width * 1.1f + 2);
            }
        }
    }
}
