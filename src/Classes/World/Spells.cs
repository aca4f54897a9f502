/*
 * Owns the four spell buttons around the playfield corners, wires each to a click handler, and
 * forwards Update and Draw to all of them. Each handler toggles its spell through MakeActive, so
 * at most one spell is active at a time. Only the silver handler also acts immediately, by
 * shuffling the world's colors.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using BririNix.Screens;

namespace BririNix.Classes.World
{
	public class Spells
	{
		public Spell                     silverSpell;
		public Spell                     greenSpell;
		public Spell                     orangeSpell;
		public Spell                     violetSpell;
		
		private List<Spell>         spells;
		
		public Spells ()
		{
			spells  = new List<Spell>();
			
			// Left buttons sit two cells left of the grid and right ones just past its last column
			// (x = worldSizeX * cellSize.X). Top buttons sit two cells above the grid and bottom
			// ones just below its last row, each nudged 5 units down.
			spells              .Add(silverSpell  = new Spell(
				new Vector2(-World.cellSize.X * 2, -World.cellSize.Y * 2 + 5) + World.cellOrigin + World.worldOffset, SpellColors.Silver)                      { click = ShuffleColor});
			spells              .Add(greenSpell   = new Spell(
				new Vector2(World.worldSizeX * World.cellSize.X, -World.cellSize.Y * 2 + 5) + World.cellOrigin + World.worldOffset, SpellColors.Green)          { click = MakeOneColor });
			spells              .Add(orangeSpell  = new Spell(
				new Vector2(-World.cellSize.X * 2, World.worldSizeY * World.cellSize.Y + 5) + World.cellOrigin + World.worldOffset, SpellColors.Orange)         { click = MakeMoreCells });
			spells              .Add(violetSpell  = new Spell(
				new Vector2(World.worldSizeX * World.cellSize.X, World.worldSizeY * World.cellSize.Y + 5) + World.cellOrigin + World.worldOffset, SpellColors.Violet)     { click = RemoveCell });
		}
		
		private void ShuffleColor ()
		{
			MakeActive(silverSpell);
			
			GameScreen.world.ShuffleColor();
		}
		
		private void MakeOneColor ()
		{
            MakeActive(greenSpell);
		}
		
		private void MakeMoreCells ()
		{
			MakeActive(orangeSpell);
		}
		
		private void RemoveCell ()
		{
			MakeActive(violetSpell);
		}
		
		/// <summary>
		/// Toggle: clicking the active spell again leaves none active, while clicking another
		/// switches to it. The old state is read first because ResetActive clears it.
		/// </summary>
		public void MakeActive (Spell activeSpell)
		{
			bool        isActive    = activeSpell.isActive;
			
			ResetActive();
			
			if (!isActive) 
			{
				activeSpell.isActive = true;
			}
		}
		
		public void ResetActive ()
		{
			foreach (Spell item in spells)
			{
				item.isActive = false;
			}
		}
		
		public void Update (GameTime gameTime)
		{
			foreach (Spell item in spells)
			{
				item.Update(gameTime);
			}
		}
		
		public void Draw (GameTime gameTime)
		{
			foreach (Spell item in spells)
			{
				item.Draw(gameTime);
			}
		}
	}
}
