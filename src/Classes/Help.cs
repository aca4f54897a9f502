/*
 * Drives a first-level tutorial pointer. While the active screen is a GameScreen on level 1 and
 * the static flag is set, Update walks through five collector keys, slides and pulses the pointer
 * sprite toward the current collector, and fires that collector when the player clicks inside its
 * rectangle. Each successful click advances the step counter. After the fifth step there is no
 * target left, so Update no longer holds back input.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Linq;
using BririNix.Classes.Effects.PhizicsEffects;
using BririNix.Managers.Input;
using BririNix.Screens;
using BririNix.Classes.World;

namespace BririNix.Classes
{
    public class Help
    {
        /// <summary>
        /// Static, so every Help instance shares it; each constructor sets it back to true.
        /// </summary>
        public static bool showHelp = true;
        public bool IsVisible
        {
            get
            {
                // All four checks must hold. The world null check comes before Level, so the
                // short-circuit never reads Level from a missing world.
                return showHelp && MainGame.screenManager.GetCurrentScreen() is GameScreen && GameScreen.world != null && GameScreen.world.Level == 1;
            }
        }

        public Sprite pointer;
        /// <summary>
        /// Current tutorial step: values 0 to 4 select a collector, and any other value leaves no
        /// target.
        /// </summary>
        private int shotHelpCount;
        private JumpScaleEffect jumpEffect;

        public Help()
        {
            showHelp = true;
            shotHelpCount = 0;
            pointer = new Sprite(MainGame.instance.content.Load<Texture2D>("Textures\\General\\pointer"));
            pointer.Origin = new Vector2(180f, 190f);
            jumpEffect = new JumpScaleEffect(pointer.Scale, pointer.Scale + new Vector2(0.1f));
        }

        /// <summary>
        /// Returns true when input may pass through. That is always the case when help is hidden or
        /// the steps are used up; otherwise it is true only on the frame the targeted collector was
        /// clicked.
        /// </summary>
        public bool Update(GameTime gameTime)
        {
            bool canUse = true;
            CellCollector colector = null;
            if (IsVisible)
            {
                switch (shotHelpCount)
                {
                    case 0:
                        colector = GameScreen.world.collectors[new Vector2(-1, 3)];
                        break;
                    case 1:
                        colector = GameScreen.world.collectors[new Vector2(2, -1)];
                        break;
                    case 2:
                        colector = GameScreen.world.collectors[new Vector2(World.World.worldSizeX, 4)];
                        break;
                    case 3:
                        colector = GameScreen.world.collectors[new Vector2(3, World.World.worldSizeY)];
                        break;
                    case 4:
                        colector = GameScreen.world.collectors[new Vector2(2, -1)];
                        break;
                }
                // The pulse restarts as soon as it finishes, so the pointer keeps pulsing from its
                // base scale toward base plus 0.1 for as long as help is shown.
                pointer.Scale = jumpEffect.Update(gameTime);
                if (jumpEffect.Finished())
                {
                    jumpEffect.Run(0.2f, true, false);
                }
                if (colector != null)
                {
                    Vector2 direction = Vector2.Subtract(colector.position, pointer.Position);
                    direction.Normalize();
                    if (Vector2.Distance(colector.position, pointer.Position) > 10)
                    {
                        // Moves one unit per elapsed millisecond along the unit direction, so a 16
                        // ms frame moves it 16 units; within 10 units it snaps onto the collector
                        // instead.
                        pointer.Position += direction * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                    }
                    else
                    {
                        pointer.Position = colector.position;
                    }
                    canUse = Click(colector, gameTime);
                }
            }
            return canUse;
        }

        /// <summary>
        /// Fires the collector and advances the step only when a left click lands inside the
        /// collector's rectangle, with the click point converted to screen coordinates.
        /// </summary>
        private bool Click(CellCollector collector, GameTime gameTime)
        {
            bool cap = false;
            if(MainGame.inputManager.MouseButtonWasClicked(MouseButtons.Left))
            {
                if (collector.Rectangle.Contains(MainGame.inputManager.GetPointToScreen()))
                {
                    collector.Fire(gameTime);
                    shotHelpCount ++;
                    cap = true;
                }
            }
            return cap;
        }

        public void Draw(GameTime gameTime)
        {
            if (IsVisible)
            {
                MainGame.spriteBatch.Draw(pointer, 0f, 0f);
            }
        }

    }
}
