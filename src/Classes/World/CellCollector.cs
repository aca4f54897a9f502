/*
 * Holds a short queue of ready cells at a fixed screen spot, and the player clicks that spot to
 * shoot the front cell into World.area along a fixed direction. The constructor builds the
 * clickable rectangle covering the visible cells and fills the queue through Generate. Update lays
 * the cells out in a line stepping back from position against direction, then fires on a left
 * click inside the rectangle. Fire places cells[0] in the grid slot next to areaPoint when that
 * slot is empty and a cell lies somewhere ahead of it, then Generate refills the queue. The loops
 * index cells up to World.visibleCubeCount, so the list must hold at least that many.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using System.Collections.Generic;
using BririNix.Managers.Input;
using BririNix.Screens;

namespace BririNix.Classes.World
{
	[Serializable]
	public class CellCollector
	{
		/// <summary>
		/// Queue size that Generate tops up to.
		/// </summary>
		public const int    lengthCubeCollection = 2;

		public List<Cell>   cells = new List<Cell>();

		/// <summary>
		/// Grid step from areaPoint toward the shot; cells are also laid out on screen against this
		/// direction.
		/// </summary>
		public Vector2      direction = Vector2.Zero;
		/// <summary>
		/// Grid coordinates of the collector; a shot lands at areaPoint + direction.
		/// </summary>
		public Vector2      areaPoint = Vector2.Zero;
		public Vector2      position = Vector2.Zero;

		private Rectangle   rect = Rectangle.Empty;

		public Rectangle Rectangle 
		{ 
			get { return rect; }
		}

		public CellCollector (Vector2 _direction, Vector2 _position)
		{
			direction       = _direction;
			position        = _position;

			// For a positive direction the rectangle reaches back from position over all visible
			// cells. For example, with direction (1,0), cellSize 64 and visibleCubeCount 3, the
			// width is 64 + 64*2 = 192 and X starts 128 left of the centred cell.
			if (direction.X > 0f || direction.Y > 0f)
			{
				int     width   = (int)(World.cellSize.X + World.cellSize.X * (World.visibleCubeCount - 1) * direction.X);
				int     height  = (int)(World.cellSize.Y + World.cellSize.Y * (World.visibleCubeCount - 1) * direction.Y);

				rect    = new Rectangle(
                    (int)(position.X - World.cellOrigin.X - World.cellSize.X * (World.visibleCubeCount - 1) * direction.X), 
                    (int)(position.Y - World.cellOrigin.Y - World.cellSize.Y * (World.visibleCubeCount - 1) * direction.Y), 
						width, height);
			}
			else
			{
				// For a negative component the subtraction adds width, and the rectangle starts at
				// position and reaches forward, matching cells placed at position + cellSize * i.
				int     width   = (int)(World.cellSize.X - World.cellSize.X * (World.visibleCubeCount - 1) * direction.X);
				int     height  = (int)(World.cellSize.Y - World.cellSize.Y * (World.visibleCubeCount - 1) * direction.Y);

				rect    = new Rectangle(
					(int)(position.X - World.cellOrigin.X), (int)(position.Y - World.cellOrigin.Y), width, height);
			}

			Generate();
		}

		public void Receive (Cell cell)
		{
			cell.direction  = CellDirections.Collector;
			cell.speed      = direction;

			// The new cell goes to the front, and the cell pushed past lengthCubeCollection is
			// dropped to keep the list at its length. This needs at least two cells already present.
			cells.Insert(0, cell);
			cells.RemoveAt(lengthCubeCollection);

			// Only new targets are set here; the cells glide to them in Cell.Update.
			for (int i = 0; i < World.visibleCubeCount; i ++)
			{
				if (cells[i] != null) 
				{
					cells[i].newposition    = position - direction * World.cellSize * i;
				}
			}
		}

		public void Fire (GameTime gameTime)
		{
			// No shot while a message or message box is showing.
			if (!MainGame.message.isVisible && !MainGame.messageBox.visible) 
			{
				Vector2 shotPosition = areaPoint + direction;

				if (World.area[(int)shotPosition.X, (int)shotPosition.Y] == null)
				{
					bool        atLest = false;
					
					// Scan the line starting at the target slot; atLest becomes true if any grid
					// slot along it is occupied, so a shot only fires when it has something to
					// reach.
					if (direction.X != 0f) 
					{
						for (int i = 0 ; i < World.worldSizeX; i ++) 
						{
							Vector2         tposition = areaPoint + direction * i + direction;
							
							if (World.area[(int)tposition.X, (int)tposition.Y] != null) 
							{
								atLest = true;
							}
						}
					}
					
					if (direction.Y != 0f) 
					{
						for (int i = 0 ; i < World.worldSizeY; i ++) 
						{
							Vector2         tposition = areaPoint + direction * i + direction;
							
							if (World.area[(int)tposition.X, (int)tposition.Y] != null) 
							{
								atLest = true;
							}
						}
					}
					
					if (atLest) 
					{
						MainGame.audioManager.PlaySound("shot");

						// The front cell leaves the queue and is stored in the grid slot; its
						// screen position is not changed here.
						Cell lastCubeAtCollection = cells[0];

						cells.Remove(lastCubeAtCollection);

						World.area[(int)shotPosition.X, (int)shotPosition.Y] = lastCubeAtCollection;

						lastCubeAtCollection.lastUpdate     = gameTime.TotalGameTime.TotalMilliseconds;

						// Converts the shot vector into the grid cell's movement direction.
						if (direction.X < 0f) lastCubeAtCollection.direction  = CellDirections.Left;
						if (direction.X > 0f) lastCubeAtCollection.direction  = CellDirections.Right;
						if (direction.Y < 0f) lastCubeAtCollection.direction  = CellDirections.Top;
						if (direction.Y > 0f) lastCubeAtCollection.direction  = CellDirections.Bottom;

						Generate(true);

						// Timestamps the shot so the world can tell when the grid last changed.
						World.lastCheckArea     = gameTime.TotalGameTime.TotalMilliseconds;
					}
				}
			}
		}

		public void Generate (bool showEffect = false)
		{
			while (cells.Count < lengthCubeCollection)
			{
				Array values   = Enum.GetValues(typeof(CellColors));
				
				// Picks uniformly among the first min(enum size, colorCount) colors; with
				// colorCount 3 only indexes 0 to 2 appear.
				CellColors color = (CellColors)values.GetValue(MainGame.rnd.Next(0, Math.Min(values.Length, World.colorCount)));
				
				Cell item       = new Cell(color);
				
				item.speed      = direction;
				item.color      = color;
				
				// New cells start at World.GetScaleVector() rather than full size, and Cell.Update
				// grows scale toward 1.
				item.scale      = World.GetScaleVector();
				item.direction  = CellDirections.Collector;
				
				cells.Add(item);
			}
			
			// Sets both position and target, so refilled cells appear in place without gliding.
			for (int i = 0; i < World.visibleCubeCount; i ++)
			{
				cells[i].position       = position - direction * World.cellSize * i;
				cells[i].newposition    = cells[i].position;
			}
		}

		public void Update (GameTime gameTime, bool shotActive = true)
		{
			Vector2 mPosition = MainGame.inputManager.GetPointToScreen();

			// Callers can pass false to show the collector while blocking shots.
			if (shotActive)
				if (rect.Contains(mPosition) && MainGame.inputManager.MouseButtonWasClicked(MouseButtons.Left))
					Fire(gameTime);

			// Targets are recomputed every frame, so cells moved by Receive or Fire glide back
			// into line.
			for (int i = 0; i < World.visibleCubeCount; i ++)
			{
				cells[i].newposition    = position - direction * World.cellSize * i;
				cells[i].Update(gameTime);
			}
		}

		public void Draw (GameTime gameTime)
		{
			for (int i = 0; i < World.visibleCubeCount; i ++)
			{
				cells[i].Draw(gameTime);
			}
		}
	}
}
