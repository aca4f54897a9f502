/*
 * Implements a clickable spell button drawn from a sprite strip, with the column set by color and
 * the row by state. Update derives focus from pointer hover or isActive, picks the row and invokes
 * click on a left click while focused. Setting Count clamps it at zero, re-measures the number
 * text and enables the button once the count is positive.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BririNix.Managers.Input;

namespace BririNix.Classes.World
{
	public class Spell
	{
		private SpellColors     color;
		
		private Rectangle       spellRectangle;
		private Rectangle       mainRectangle;
		
		private bool            isFocused;

		/// <summary>
		/// Each tile is 140 by 140 and is drawn centred on position through spellOrigin.
		/// </summary>
		private Vector2         spellSize = new Vector2(140f, 140f);
		private Vector2         spellOrigin = new Vector2(70f, 70f);

		public Vector2          countPosition = new Vector2(-5f, 20f);
        public Vector2          countScale = Vector2.One;
		public Vector2          countOrigin;

		public Vector2          position;

		public bool             isActive;

		public bool             isEnabled;
		
		private int             enabled = 1;
		/// <summary>
		/// Row index for the disabled tile.
		/// </summary>
		private int             disabled = 0;
		
		public Spell.CLick      click;

		public int              count = 0;

		public int Count 
		{
			get
			{
				return count;
			}
			
			set
			{
				count = Math.Max(0, value);

				// Re-centres the number text after each change; smallGameFont must be loaded
				// before Count is set.
				Vector2 countSize   = MainGame.smallGameFont.MeasureString(GetCount());

				countOrigin         = countSize / 2;
				
				if (count > 0) 
				{
					isEnabled = true;
				}
			}
		}
		
		public Spell (Vector2 _position, SpellColors _color)
		{
			position    = _position;
			
			color       = _color;
			
			spellRectangle      = new Rectangle((int)spellSize.X * (int)color, 0, (int)spellSize.X, (int)spellSize.Y);
			
			// Hit area is fixed at construction, so changing position later does not move it.
			mainRectangle       = new Rectangle((int)(position.X - spellOrigin.X), (int)(position.Y - spellOrigin.Y), (int)spellSize.X, (int)spellSize.Y);
		}
		
		public void Update (GameTime gameTime)
		{
			// An active spell stays highlighted even when the pointer is elsewhere, but only while
			// enabled with a count above zero.
			isFocused   = (isEnabled && count > 0) && (mainRectangle.Contains(MainGame.inputManager.GetPointToScreen()) || isActive);
			
			if (isEnabled) 
			{
				// Rows: 0 disabled, 1 enabled with no charges, 2 with charges, 3 focused.
				if (count == 0) 
				{
					spellRectangle.Y = (int)spellSize.Y;
				}
				else 
				{
                    spellRectangle.Y = (int)spellSize.Y * (isFocused ? 3 : 2);
				}
			}
			else 
			{
				spellRectangle.Y    = disabled;
			}
			
			if (isFocused && click != null && MainGame.inputManager.MouseButtonWasClicked(MouseButtons.Left)) 
			{
				click();
			}
		}
		
		public void Draw (GameTime gameTime)
		{
			MainGame.spriteBatch.Draw(MainGame.instance.spellsTexture, position, spellRectangle, Color.White, 0, spellOrigin, Vector2.One, SpriteEffects.None, 0);
			
			if (isEnabled) 
			{
                MainGame.spriteBatch.DrawTextLine(MainGame.smallGameFont, GetCount(), Color.Black * .2f, Color.White, countScale, 0F, position + countPosition, countOrigin, SpriteBatchExtension.TextStyle.Bordered);
			}
		}

		private string GetCount ()
		{
			return string.Format("{0}", count);
		}

		public delegate void CLick();
	}
}
