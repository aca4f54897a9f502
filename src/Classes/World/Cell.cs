/*
 * Represents one game cell that glides toward a target position, animates its scale and draws
 * itself from a sprite sheet. Update moves position toward newposition at a rate tied to elapsed
 * time. It picks the sprite-sheet tile from color (row) and direction (column), and drives three
 * JumpScaleEffect instances for an idle bounce, a hover bounce and vibration. Removal takes two
 * steps: setting Level to zero or below sets makeRemove and queues an explosion, then each Update
 * shrinks scale until it falls below zero and sets needRemove. Draw reads the scales Update
 * computed, so Update runs first each frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using BririNix.Classes.Effects.PhizicsEffects;
using BririNix.Classes.Explosions;
using BririNix.Managers.Input;
using BririNix.Screens;

namespace BririNix.Classes.World
{
	[Serializable]
	public class Cell
	{
		/// <summary>
		/// Starts at 1; Draw adds the ice overlay only while it is above 1.
		/// </summary>
		private int level = 1;

		public CellColors       color;
		public CellDirections   direction;
		public Vector2          speed;

		public Vector2          position;
		/// <summary>
		/// Target position; position catches up to it in Update, and IsMoved stays true until it
		/// does.
		/// </summary>
		public Vector2          newposition;

		/// <summary>
		/// Scale for the sprite once the grow-in is done, taken from whichever jump effect is
		/// running.
		/// </summary>
		private Vector2         cubeScale = Vector2.One;
        /// <summary>
        /// Grow-in and shrink-out factor; while below 1, Draw uses it in place of cubeScale or
        /// frameScale.
        /// </summary>
        public Vector2          scale = Vector2.One;

		/// <summary>
		/// Scale used for the stone texture; it follows the focus or vibrate effect, or equals
		/// scale otherwise.
		/// </summary>
		private Vector2         frameScale = Vector2.One;

		/// <summary>
		/// Together with tempRectangle, caches the hit rectangle for the last newposition.
		/// </summary>
		private Vector2     tempPosition = Vector2.Zero;

		private Rectangle   tempRectangle = Rectangle.Empty;

		private Rectangle   cubeRectangle;

		private JumpScaleEffect     jumpEffectFocused;
		private JumpScaleEffect     jumpEffectCell;
		private JumpScaleEffect     jumpEffectVibrate;

		/// <summary>
		/// Amount scale changes per update; Next(10, 20) yields 10 to 19, so the step is between
		/// 1/19 and 1/10, and a full-size cell needs about 10 to 19 updates to shrink away.
		/// </summary>
		private float       scaleSpeed;
		private float       rotation;

		public double       lastUpdate;
		
		public double       lastCheck;
		
		public bool         isStoun;
		
		public bool         needRemove;
		
		public bool         makeRemove;
		
		public bool         focused;

		public bool         vibrate;

		private bool        focusAnimation = true;

		public int Level 
		{
			get 
			{ 
				return level;
			}
			
			// Each assignment at or below zero marks the cell for removal and adds an explosion at
			// the current position.
			set 
			{
				level = value;
				
				if (level <= 0) 
				{
					makeRemove = true;
					
					World.explosions.Add(new CellExplosion(position));
				}
			}
		}
		
		public bool IsMoved
		{
			get { return position != newposition; }
		}
		
		public Cell (CellColors _color)
		{
			direction   = CellDirections.None;
		
			color       = _color;
			// Tile size is cellSize, with the column chosen by direction and the row by color.
			cubeRectangle   = new Rectangle((int)World.cellSize.X * (int)direction, (int)World.cellSize.Y * (int)color,
			                                (int)World.cellSize.X, (int)World.cellSize.Y);
		
			jumpEffectCell      = new JumpScaleEffect(Vector2.One, new Vector2(1.1f));
			jumpEffectFocused   = new JumpScaleEffect(Vector2.One, new Vector2(1.2f));

			// Oscillates between 0.95 and 1.05 to produce the vibration wobble.
			jumpEffectVibrate   = new JumpScaleEffect(new Vector2(0.95f), new Vector2(1.05f));
		
			scaleSpeed          = 1f / MainGame.rnd.Next(10, 20);
		}
		
		/// <summary>
		/// Builds the cell's screen area around its target position, shifted by cellOrigin, and
		/// rebuilds it only when newposition changes or no rectangle exists yet.
		/// </summary>
		private Rectangle GetRectangle()
		{
			if (tempPosition != newposition || tempRectangle == Rectangle.Empty) 
			{
				tempPosition        = newposition;
				tempRectangle       = new Rectangle(
					(int)(newposition.X - World.cellOrigin.X), (int)(newposition.Y - World.cellOrigin.Y),
					(int)World.cellSize.X, (int)World.cellSize.Y);
			}
			
			return tempRectangle;
		}
		
		public void Update (GameTime gameTime)
		{
			cubeRectangle.Y = (int)World.cellSize.Y * (int)color;
			// Column is clamped to at least 1 here; the direction checks below then override it
			// for None (column 1) and Collector (column 0).
			cubeRectangle.X = (int)World.cellSize.X * Math.Max(1, (int)direction);

			float distance = Vector2.Distance(position, newposition);
			
			// When farther than 20 units away, step 1.5 units per millisecond toward the target.
			// At 16.67 ms per frame that is about 25 units; once the cell is within 20 units it
			// snaps to the target, which absorbs any overshoot.
			if (distance > 20f)
			{
				// This local hides the field, so the check below reads this.direction.
				Vector2 direction = Vector2.Subtract(newposition, position);
				
				direction.Normalize();
				
				position += direction * (float)(gameTime.ElapsedGameTime.TotalMilliseconds * 1.5f);
				
				if (this.direction != CellDirections.Collector)
					MainGame.instance.particleController.EngineRocket(position);
			}
			else position = newposition;
			
			if (direction == CellDirections.None) 
			{
				cubeRectangle.X = (int)World.cellSize.X;
			}
			
			else if (direction == CellDirections.Collector) 
			{
				cubeRectangle.X = 0;
			}
			
			// About a 1 in 1000 chance per update to start the idle bounce, unless one is already
			// running.
			if (MainGame.rnd.Next(0, 1000) == 150 && jumpEffectCell.Finished())
			{
				jumpEffectCell.Run(0.4f);
			}
			
			cubeScale = jumpEffectCell.Update(gameTime);

			// A shrinking cell skips hover, focus and vibrate handling entirely.
			if (makeRemove)
			{
				MainGame.instance.particleController.EngineRocket(position);

				scale       -= new Vector2(scaleSpeed);
				if (scale.X < 0f)
				{
					needRemove  = true;

					scale       = Vector2.Zero;
				}
			}
			else 
			{
				if (scale.X < 1f)
				{
					scale       += new Vector2(scaleSpeed);
				}
				else
				{
					scale       = Vector2.One;
				}

				if (GetRectangle().Contains(MainGame.inputManager.GetPointToScreen()))
				{
					// focused still holds last frame's value here, so the bounce starts only after
					// the pointer has stayed over the cell for two updates. It runs once per
					// hover, because focusAnimation is reset only when the pointer leaves.
					if (focusAnimation && focused)
					{
						if (direction == CellDirections.None || direction == CellDirections.Collector) 
						{
							if (jumpEffectFocused.Finished())
							{
								focusAnimation  = false;
								
								jumpEffectFocused.Run(1.5f);
							}
						}
					}
					
					focused     = true;
				}
				else
				{
					focused         = false;
					focusAnimation  = true;
				}
				
				// While the focus bounce runs, its scale takes over and the early return skips the
				// vibrate and rotation updates.
				if (!jumpEffectFocused.Finished()) 
				{
                    frameScale = cubeScale = jumpEffectFocused.Update(gameTime);
					
					return;
				}
				else
				{
					if (vibrate) 
					{
						if (jumpEffectVibrate.Finished()) 
						{
							jumpEffectVibrate.Run(1.5f, true, true);
						}

                        frameScale = cubeScale = jumpEffectVibrate.Update(gameTime);

						// Vibrate scales of 0.95 to 1.05 give a rotation of 0.05 to -0.05 radians,
						// so the cell tilts as it pulses.
						rotation    = 1f - frameScale.X;
					}
					else
					{
						rotation        = 0f;
                        frameScale = scale;
					}
				}
			}
		}
		
		public void Draw (GameTime gameTime)
		{
			// Stone cells draw the whole stone texture with no tile or rotation; other cells draw
			// their sheet tile.
			if (isStoun) 
			{
				MainGame.spriteBatch.Draw(MainGame.instance.stoneTexture, position, null, Color.White, 0f, World.cellOrigin, scale.X < 1f ? scale : frameScale, SpriteEffects.None, 0);
			}
			else 
			{
				MainGame.spriteBatch.Draw(MainGame.instance.cellsTexture, position, cubeRectangle, Color.White, rotation, World.cellOrigin, scale.X < 1f ? scale : cubeScale, SpriteEffects.None, 0);
			
				if (Level > 1) 
				{
                    MainGame.spriteBatch.Draw(MainGame.instance.iceTexture, position, null, Color.White, 0f, World.cellOrigin, scale.X < 1f ? scale : cubeScale, SpriteEffects.None, 0);
				}
			}
		}
	}
}
