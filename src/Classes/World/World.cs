/*
 * Runs one board of a color-matching game: a 7 by 9 grid of cells in the static area array, ringed
 * by 32 collectors keyed by the coordinate just outside each row and column end. Update moves each
 * cell one slot per frame along its speed and hands any cell that leaves the grid to the collector
 * at that coordinate. It also applies clicked spells, and calls CheckArea once nothing is moving
 * and more than 800 ms separate the frame from lastCheckArea. CheckArea uses CheckCell to find
 * same-colored groups and scores those of three or more. It generates the next level when no
 * non-stone cell is left, and shows the end message when CheckForPossibleShoot finds no line a
 * cell could enter. The spell methods park their target in MainGame.messageBox so the confirmation
 * buttons can run the matching underscore method later, and each of those ends with ResetSpells.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using BririNix.Screens;

namespace BririNix.Classes.World
{
    public class World
	{
		/// <summary>
		/// The grid is 7 columns by 9 rows; worldSizeX / 2 = 3 and worldSizeY / 2 = 4 give the
		/// center slot that GenerateWorld grows its spawn area from.
		/// </summary>
		public static int worldSizeX = 7;
		public static int worldSizeY = 9;

		/// <summary>
		/// Number of slots per collector that _ShuffleColor picks from; rnd.Next(0, 2) yields index
		/// 0 or 1.
		/// </summary>
		const int visibleParamsCount = 2;

		public static int visibleCubeCount = 2;

		public static Vector2 cellSize = new Vector2(70, 70);
		public static Vector2 cellOrigin = cellSize / 2;
		public static Vector2 worldOffset = new Vector2(175, 290);
		/// <summary>
		/// Top-left corner for the grid texture: (175, 290) − (35, 35) = (140, 255). That is half a
		/// cell up and left of slot (0, 0), whose position is worldOffset itself.
		/// </summary>
		public static Vector2 gridPosition = worldOffset - cellOrigin;

		/// <summary>
		/// Indexed [x, y], where null is an empty slot; GenerateWorld replaces the whole array each
		/// time it runs.
		/// </summary>
		public static Cell[,] area;
		public static List<Explosions.Explosion> explosions;
		public static Scores scores;
		public static int colorCount = 0;
		public static Spells spells;
		public static Animals animals;
		public static Effects.VisibleEffects.Lighting lighting;

		/// <summary>
		/// Running score of this game; CheckArea adds the square of each matched group's size.
		/// </summary>
		public int score = 0;
		/// <summary>
		/// Keyed by the slot just outside the grid (x of −1 or worldSizeX, or y of −1 or
		/// worldSizeY), which is the same coordinate Update computes when a cell steps off the
		/// board.
		/// </summary>
		public Dictionary<Vector2, CellCollector> collectors = new Dictionary<Vector2, CellCollector>();

		int level = 0;
		public int Level
		{
			get
			{
				return level;
			}
			// Every assignment shows the level banner, including restoring a saved level, each
			// level-up and the N key.
			set
			{
				level = value;
				MainGame.message.Show(Message.MessageType.Violet, String.Format("Level {0}", level), "");
			}
		}

		/// <summary>
		/// Half-extents of the random spawn area around the center slot, recomputed from Level in
		/// GenerateWorld.
		/// </summary>
		int areaSizeX = 2;
		int areaSizeY = 2;

		/// <summary>
		/// Number of colored cells placed on levels above 1; it is capped by maxColorCellCount and
		/// by the free slots of the spawn area.
		/// </summary>
		int colorCellCount = 4;

		int maxColorCellCount = 25;

		int maxStoneCount = 4;
		int maxIceCount = 15;

		string scoresText = "Level";
		Vector2 scoresPosition;
		Color scoresColor = new Color(75, 174, 249);
		Color scoresColorBorder = Color.Transparent;
		Vector2 scoresValuePosition;

		List<Vector2> stounsPositions = new List<Vector2>
		{
			new Vector2(worldSizeX / 2 - 3, worldSizeY / 2 - 2),
			new Vector2(worldSizeX / 2 + 2, worldSizeY / 2 - 2),
			new Vector2(worldSizeX / 2 - 3, worldSizeY / 2 + 1),
			new Vector2(worldSizeX / 2 + 2, worldSizeY / 2 + 1),
			new Vector2(1, 1),
			new Vector2(worldSizeX - 4, 2),
			new Vector2(worldSizeX - 2, worldSizeY - 2),
			new Vector2(3, worldSizeY - 3),
		};

		/// <summary>
		/// Spawn-area bounds: min is inclusive and max exclusive, since both are passed straight to
		/// rnd.Next.
		/// </summary>
		int minX;
		int maxX;
		int minY;
		int maxY;

		/// <summary>
		/// Scratch list that CheckArea reuses to hold the slots of the group CheckCell is
		/// collecting.
		/// </summary>
		List<Vector2> cubes = new List<Vector2>();

		/// <summary>
		/// CheckArea clears this while any cell is still being removed, which postpones the
		/// no-moves check.
		/// </summary>
		bool checkForPossibleShot = true;
		public static double lastCheckArea = 0;
		/// <summary>
		/// Update clears this while any cell reports IsMoved, so CheckArea only runs on a settled
		/// board.
		/// </summary>
		bool check = true;
		double lastUpdate;

		Cell tempcell;

		Color borderColor = Color.Black * 0.2f;

		/// <summary>
		/// Resumes the saved game only when a stored status exists with a positive score; a save
		/// with zero score starts a new game.
		/// </summary>
		public World()
		{
			World.explosions = new List<Explosions.Explosion>();
			World.lighting = new Effects.VisibleEffects.Lighting(MainGame.instance.content);

			World.scores = new Scores();

			scoresPosition = new Vector2(10, 10);
			scoresValuePosition = new Vector2(10, 50);

			if (MainGame.gameStatusStorage.gameStatus.WorldStatus != null
				&& MainGame.gameStatusStorage.gameStatus.WorldStatus.scores > 0)
			{
				StartOldGame();
			}
			else
			{
				StartNewGame();
			}
		}

		/// <summary>
		/// Продолжить предыдущую игру
		/// </summary>
		public void StartOldGame(bool resetScores=false)
		{
			// Restores the saved level, rebuilds the board for it, and unless resetScores is set,
			// copies the saved score and each animal's and spell's state back. With resetScores,
			// play restarts at the saved level with score 0 and fresh spells and animals;
			// CheckArea's end-of-game path uses this.
			Level = MainGame.gameStatusStorage.gameStatus.WorldStatus.level;

			World.spells = new Spells();
			World.animals = new Animals();

			GenerateWorld();

			if (!resetScores)
			{
				this.score = MainGame.gameStatusStorage.gameStatus.WorldStatus.scores;

				World.animals.silverAnimal.isEnabled = MainGame.gameStatusStorage.gameStatus.WorldStatus.silverAnimalisActive;
				World.animals.greenAnimal.isEnabled = MainGame.gameStatusStorage.gameStatus.WorldStatus.greenAnimalisActive;
				World.animals.orangeAnimal.isEnabled = MainGame.gameStatusStorage.gameStatus.WorldStatus.orangeAnimalisActive;
				World.animals.violetAnimal.isEnabled = MainGame.gameStatusStorage.gameStatus.WorldStatus.violetAnimalisActive;

				World.animals.silverAnimal.percent = MainGame.gameStatusStorage.gameStatus.WorldStatus.silverAnimalPercent;
				World.animals.greenAnimal.percent = MainGame.gameStatusStorage.gameStatus.WorldStatus.greenAnimalPercent;
				World.animals.orangeAnimal.percent = MainGame.gameStatusStorage.gameStatus.WorldStatus.orangeAnimalPercent;
				World.animals.violetAnimal.percent = MainGame.gameStatusStorage.gameStatus.WorldStatus.violetAnimalPercent;

				World.spells.silverSpell.isEnabled = MainGame.gameStatusStorage.gameStatus.WorldStatus.silverSpellisActive;
				World.spells.greenSpell.isEnabled = MainGame.gameStatusStorage.gameStatus.WorldStatus.greenSpellisActive;
				World.spells.orangeSpell.isEnabled = MainGame.gameStatusStorage.gameStatus.WorldStatus.orangeSpellisActive;
				World.spells.violetSpell.isEnabled = MainGame.gameStatusStorage.gameStatus.WorldStatus.violetSpellisActive;

				World.spells.silverSpell.Count = MainGame.gameStatusStorage.gameStatus.WorldStatus.silverSpellCount;
				World.spells.greenSpell.Count = MainGame.gameStatusStorage.gameStatus.WorldStatus.greenSpellCount;
				World.spells.orangeSpell.Count = MainGame.gameStatusStorage.gameStatus.WorldStatus.orangeSpellCount;
				World.spells.violetSpell.Count = MainGame.gameStatusStorage.gameStatus.WorldStatus.violetSpellCount;
			}
			else
			{
				this.score = 0;
			}
		}

		/// <summary>
		/// Начать новую игру
		/// </summary>
		public void StartNewGame()
		{
			// Level 1 makes GenerateWorld build the fixed four-cell board and a fresh set of
			// collectors.
			this.score = 0;
			Level = 1;

			GenerateWorld();

			World.spells = new Spells();
			World.animals = new Animals();
			
			MainGame.help = new Help();
		}

		public static Vector2 GetScaleVector()
		{
			// Uniform 0.3 scale for colored cells; stones use 0.5 instead.
			return new Vector2(0.3f);
		}

		public void GenerateWorld()
		{
			// A level of zero, as in a World that has not been assigned one yet, is raised to 1 so
			// the size formulas below start from level 1.
			if (Level == 0) Level = 1;

			var colors = Enum.GetValues(typeof(CellColors));
			World.area = new Cell[worldSizeX, worldSizeY];
			// At level 1, areaSizeX = 1 and areaSizeY = 1, so minX = 2, maxX = 4, minY = 3, maxY =
			// 5, and rnd.Next picks x in {2, 3} and y in {3, 4}: four slots. At level 10 the
			// ranges are x 1..5 and y 2..5, twenty slots. The Max(1, …) and Min(size − 1, …)
			// clamps keep the outer ring of slots out of the spawn area.
			areaSizeX = 1 + Level / 5;
			areaSizeY = 1 + Level / 7;
			minX = Math.Max(1, worldSizeX / 2 - areaSizeX);
			maxX = Math.Min(worldSizeX - 1, worldSizeX / 2 + areaSizeX);
			minY = Math.Max(1, worldSizeY / 2 - areaSizeY);
			maxY = Math.Min(worldSizeY - 1, worldSizeY / 2 + areaSizeY);

            // One stone per 25 levels up to 4, and one ice cell per 10 levels up to 15.
            int locStoneCount = Math.Min(this.Level / 25, maxStoneCount);
			int locIceCount = Math.Min(Level / 10, maxIceCount);
			
			// Capping by (maxX − minX) × (maxY − minY) minus the stone count leaves enough empty
			// spawn slots for the do-while below to finish, even if every stone lands inside the
			// area. At level 10 the count is 4 + 10 = 14, below both 25 and 20 − 0.
			this.colorCellCount = 4 + this.level;
			this.colorCellCount = Math.Min
			(
				this.maxColorCellCount,
				Math.Min
				(
					this.colorCellCount,
					(this.maxX - this.minX) * (this.maxY - this.minY) - locStoneCount
				)
			);

			// Level 1 gives 2 colors, level 9 gives 3, level 10 gives 4 and level 30 gives 6, each
			// capped by the number of CellColors values. Cells then draw from the first colorCount
			// enum values.
			if (this.level < 10)
			{
				World.colorCount = Math.Min(2 + Level / 5, colors.Length);
			}
			else
			{
				World.colorCount = Math.Min(3 + Level / 10, colors.Length);
			}

			// Collectors are rebuilt on level 1 or when none exist; on other levels the existing
			// collectors and their cells carry over.
			GenerateCollectors(Level == 1);

			// Level 1 places a fixed 2 × 2 checkerboard of Blue and Silver at (2,3), (3,3), (3,4)
			// and (2,4) instead of random cells. Each cell starts at MainGame.ScreenOrigin, and
			// newposition holds its slot.
			if (Level == 1)
			{
				World.area[2, 3] = new Cell(CellColors.Blue)
				{  
					Level = 1,
					scale = GetScaleVector(), 
					position = MainGame.ScreenOrigin, 
					newposition = new Vector2(2 * cellSize.X, 3 * cellSize.Y) + worldOffset
				};
				World.area[3, 3] = new Cell(CellColors.Silver)
				{
					Level = 1,
					scale = GetScaleVector(), 
					position = MainGame.ScreenOrigin, 
					newposition = new Vector2(3 * cellSize.X, 3 * cellSize.Y) + worldOffset
				};
				World.area[3, 4] = new Cell(CellColors.Blue)
				{  
					Level = 1,
					scale = GetScaleVector(), 
					position = MainGame.ScreenOrigin, 
					newposition = new Vector2(3 * cellSize.X, 4 * cellSize.Y) + worldOffset
				};
				World.area[2, 4] = new Cell(CellColors.Silver)
				{
					Level = 1,
					scale = GetScaleVector(), 
					position = MainGame.ScreenOrigin, 
					newposition = new Vector2(2 * cellSize.X, 4 * cellSize.Y) + worldOffset
				};
				
				// Presets the first two cells of the collectors at both ends of rows 3 and 4 and
				// columns 2 and 3, the lines through the fixed cells, to Blue and Silver.
				collectors[new Vector2(-1, 3)].cells[0].color = CellColors.Blue;
				collectors[new Vector2(-1, 3)].cells[1].color = CellColors.Silver;
				collectors[new Vector2(-1, 4)].cells[0].color = CellColors.Silver;
				collectors[new Vector2(-1, 4)].cells[1].color = CellColors.Blue;
				
				collectors[new Vector2(worldSizeX, 3)].cells[0].color = CellColors.Silver;
				collectors[new Vector2(worldSizeX, 3)].cells[1].color = CellColors.Blue;
				collectors[new Vector2(worldSizeX, 4)].cells[0].color = CellColors.Blue;
				collectors[new Vector2(worldSizeX, 4)].cells[1].color = CellColors.Silver;
				
				collectors[new Vector2(2, -1)].cells[0].color = CellColors.Blue;
				collectors[new Vector2(2, -1)].cells[1].color = CellColors.Silver;
				collectors[new Vector2(3, -1)].cells[0].color = CellColors.Silver;
				collectors[new Vector2(3, -1)].cells[1].color = CellColors.Blue;
				
				collectors[new Vector2(2, worldSizeY)].cells[0].color = CellColors.Silver;
				collectors[new Vector2(2, worldSizeY)].cells[1].color = CellColors.Blue;
				collectors[new Vector2(3, worldSizeY)].cells[0].color = CellColors.Blue;
				collectors[new Vector2(3, worldSizeY)].cells[1].color = CellColors.Silver;
			}
			else
			{
				// Stones are spread over bands of rows. The step is 1 + 7 / stones; with 2 stones,
				// step = 4, stone 0 takes y in 1..3 and stone 1 takes y in 4..7, with x in 1..5.
				// The division only runs inside the loop, so a stone count of zero never divides
				// by zero.
				for (int i = 0; i < locStoneCount; i++)
				{
					int step = 1 + (World.worldSizeY - 2) / locStoneCount;
					int x = MainGame.rnd.Next(1, World.worldSizeX - 1);
	                int y = MainGame.rnd.Next(Math.Max(1, step * i), Math.Min(World.worldSizeY - 1, step * i + step));
	                var cell = new Cell(CellColors.Violet) { isStoun = true, scale = new Vector2(0.5f) };
					cell.newposition = new Vector2(x * World.cellSize.X, y * World.cellSize.Y) + World.worldOffset;
					cell.position = MainGame.ScreenOrigin;
				    World.area[x, y] = cell;
				}

				// Each cell gets a random color among the first colorCount values, then retries
				// random spawn slots until it finds an empty one; stones already placed count as
				// taken.
				for (int i = 0; i < colorCellCount; i++)
				{
					var cell = new Cell((CellColors)colors.GetValue(MainGame.rnd.Next(0, Math.Min(colors.Length, World.colorCount))));
					var set = false;
					
					do
					{
						int x = MainGame.rnd.Next(minX, maxX);
						int y = MainGame.rnd.Next(minY, maxY);
						
						if (World.area[x, y] == null)
						{
							// The first locIceCount cells placed get Level 2, so CheckArea must
							// decrement them twice, against once for the rest.
							cell.Level = locIceCount > 0 ? 2 : 1;
							cell.scale = GetScaleVector();
							cell.newposition = new Vector2(x * World.cellSize.X, y * World.cellSize.Y) + World.worldOffset;
							cell.position = MainGame.ScreenOrigin;
							World.area[x, y] = cell;
							set = true;
						}						
					} while (!set);
					
					if (locIceCount > 0)
					{
						locIceCount--;
					}
				}
			}

			MainGame.instance.SaveGame();
		}

		/// <summary>
		/// Builds one collector at each end of every row (2 × 9) and every column (2 × 7). Each
		/// gets the direction pointing into the grid: (1,0) on the left, (−1,0) on the right, (0,1)
		/// on top and (0,−1) at the bottom. Its position is one cell outside the line; the left
		/// collector of row 2, for example, sits at (−70, 140) + worldOffset.
		/// </summary>
		private void GenerateCollectors(bool newInstance)
		{
			// A null or empty dictionary forces a rebuild, whatever the caller asked for.
			if (collectors == null || collectors.Count == 0) newInstance = true;
			
			if (newInstance)
			{
				collectors = new Dictionary<Vector2, CellCollector>();
					
				for (int y = 0; y < World.worldSizeY; y++)
				{
					var collectorLeft = new CellCollector(new Vector2(1, 0), new Vector2(-cellSize.X, y * cellSize.Y) + worldOffset);
					collectorLeft.areaPoint = new Vector2(-1, y);
					collectors.Add(collectorLeft.areaPoint, collectorLeft);
					
					var collectorRight = new CellCollector(new Vector2(-1, 0), new Vector2(World.worldSizeX * cellSize.X, y * cellSize.Y) + worldOffset);
					collectorRight.areaPoint = new Vector2(World.worldSizeX, y);
					collectors.Add(collectorRight.areaPoint, collectorRight);
				}   
			
				for (int x = 0; x < World.worldSizeX; x++)
				{
					var collectorUp = new CellCollector(new Vector2(0, 1), new Vector2(x * cellSize.X, -cellSize.Y) + worldOffset);
					collectorUp.areaPoint = new Vector2(x, -1);
					collectors.Add(collectorUp.areaPoint, collectorUp);
					
					var collectorDown = new CellCollector(new Vector2(0, -1), new Vector2(x * cellSize.X, World.worldSizeY * cellSize.Y) + worldOffset);
					collectorDown.areaPoint = new Vector2(x, World.worldSizeY);
					collectors.Add(collectorDown.areaPoint, collectorDown);
				}
			}
		}

		/// <summary>
		/// Ends any spell action: it clears the active spell, hides the confirmation box and clears
		/// pending input, so the same click is not handled a second time.
		/// </summary>
		public void ResetSpells()
		{
			World.spells.ResetActive();
            MainGame.messageBox.Hide();

			MainGame.inputManager.Clear();
		}

		/// <summary>
		/// Applies the confirmed violet spell. It draws a bolt from the violet spell's position to
		/// the stored target and subtracts the cell's Level from itself, which leaves zero whatever
		/// it was, ice included. Then it spends one charge.
		/// </summary>
		private void _RemoveCell()
		{
			World.lighting.CreateBolt(World.spells.violetSpell.position, MainGame.messageBox.Cell.position, 1f);		
			MainGame.messageBox.Cell.Level -= MainGame.messageBox.Cell.Level;
			World.spells.violetSpell.Count--;

			MainGame.audioManager.PlaySound("spell4");
			
			ResetSpells();
		}

		/// <summary>
		/// Stores the target in MainGame.messageBox.Cell, the shared slot that _RemoveCell reads.
		/// It then either asks for confirmation (OK runs _RemoveCell, Cancel runs ResetSpells) or
		/// applies the spell at once.
		/// </summary>
		public void RemoveCell(Cell _cell)
		{
			MainGame.messageBox.Cell = _cell;

			if (MainGame.gameStatusStorage.gameStatus.SpellConfirmation)
			{
				MainGame.messageBox.Show(MessageBox.MessageBox.MessageBoxType.Violet);
				MainGame.messageBox.btnOk.click = new Button.CLick(_RemoveCell);
				MainGame.messageBox.btnCancel.click = new Button.CLick(ResetSpells);
			}
			else
			{
				_RemoveCell();
			}
		}

		/// <summary>
		/// Randomly swaps collector cells, walking the collectors from last to first. Each cell of
		/// collector i is exchanged with slot 0 or 1 of a collector drawn from index i to the end,
		/// itself included. Before the swap, each cell's speed is set to the direction of the
		/// collector it moves into; a cell going from a left collector to a top collector gets
		/// (0,1).
		/// </summary>
		private void _ShuffleColor()
		{
			List<CellCollector> _collectors = new List<CellCollector>(collectors.Values);

			for (int i = _collectors.Count - 1; i >= 0; i--)
			{
				var collector = _collectors[i];

				for (int j = 0; j < collector.cells.Count; j++)
				{
					int i_rnd = MainGame.rnd.Next(i, _collectors.Count);
					int j_rnd = MainGame.rnd.Next(0, visibleParamsCount);

					collector.cells[j].speed = _collectors[i_rnd].direction;

					var temp = collector.cells[j];
					_collectors[i_rnd].cells[j_rnd].speed = collector.direction;

					collector.cells[j] = _collectors[i_rnd].cells[j_rnd];
					_collectors[i_rnd].cells[j_rnd] = temp;
				}
			}

			World.spells.silverSpell.Count--;

			MainGame.audioManager.PlaySound("spell1");

			ResetSpells();
		}

		/// <summary>
		/// The silver spell has no target cell, so messageBox.Cell is cleared before the same
		/// confirm-or-apply pattern as RemoveCell.
		/// </summary>
		public void ShuffleColor()
		{
			MainGame.messageBox.Cell = null;

			if (MainGame.gameStatusStorage.gameStatus.SpellConfirmation)
			{
				MainGame.messageBox.Show(MessageBox.MessageBox.MessageBoxType.Silver);
				MainGame.messageBox.btnOk.click = new Button.CLick(_ShuffleColor);
				MainGame.messageBox.btnCancel.click = new Button.CLick(ResetSpells);
			}
			else
			{
				_ShuffleColor();
			}
		}

		/// <summary>
		/// Recolors every non-stone cell in the 3 × 3 block around (messageBox.X, messageBox.Y) to
		/// the target's color; the block is clamped to the grid, so at x = 0 only columns 0..1 are
		/// used. These cells get direction None and zero speed. CheckArea then starts no search
		/// from them and Update ignores clicks on them, though they can still join a neighbour's
		/// group.
		/// </summary>
		public void _MakeOneColor()
		{
			for (int i = Math.Max(0, MainGame.messageBox.X - 1); i <= Math.Min(World.worldSizeX - 1, MainGame.messageBox.X + 1); i++)
			{
				for (int j = Math.Max(0, MainGame.messageBox.Y - 1); j <= Math.Min(World.worldSizeY - 1, MainGame.messageBox.Y + 1); j++)
				{
					if (World.area[i, j] != null && !World.area[i,j].isStoun)
					{
						World.area[i, j].color = MainGame.messageBox.Cell.color;
						World.area[i, j].direction = CellDirections.None;
						World.area[i, j].speed = Vector2.Zero;
					}
				}
			}

			World.spells.greenSpell.Count--;

			MainGame.audioManager.PlaySound("spell2");

			ResetSpells();
		}

		/// <summary>
		/// x and y are the target's slot; they are stored in messageBox with the cell for
		/// _MakeOneColor to read after confirmation.
		/// </summary>
		public void MakeOneColor(Cell _cell, int x, int y)
		{
			MainGame.messageBox.Cell = _cell;
			MainGame.messageBox.X = x;
			MainGame.messageBox.Y = y;

			if (MainGame.gameStatusStorage.gameStatus.SpellConfirmation)
			{
				MainGame.messageBox.Show(MessageBox.MessageBox.MessageBoxType.Green);
				MainGame.messageBox.btnOk.click = new Button.CLick(_MakeOneColor);
				MainGame.messageBox.btnCancel.click = new Button.CLick(ResetSpells);
			}
			else
			{
				_MakeOneColor();
			}
		}

		/// <summary>
		/// Fills each empty slot of the clamped 3 × 3 block with a new cell of the target's color,
		/// starting at the orange spell's position. Existing cells of that color are stopped; cells
		/// of other colors are left as they are.
		/// </summary>
		public void _MakeMoreCells()
		{
			for (int i = Math.Max(0, MainGame.messageBox.X - 1); i <= Math.Min(World.worldSizeX - 1, MainGame.messageBox.X + 1); i++)
			{
				for (int j = Math.Max(0, MainGame.messageBox.Y - 1); j <= Math.Min(World.worldSizeY - 1, MainGame.messageBox.Y + 1); j++)
				{
					if (World.area[i, j] == null)
					{
						World.area[i, j] = new Cell(MainGame.messageBox.Cell.color);
						World.area[i, j].position = World.spells.orangeSpell.position;
					}
					else if (World.area[i, j].color == MainGame.messageBox.Cell.color)
					{
						World.area[i, j].direction = CellDirections.None;
						World.area[i, j].speed = Vector2.Zero;
					}
				}
			}

			World.spells.orangeSpell.Count--;

			MainGame.audioManager.PlaySound("spell3");

			ResetSpells();
		}

		public void MakeMoreCells(Cell _cell, int x, int y)
		{
			MainGame.messageBox.Cell = _cell;
			MainGame.messageBox.X = x;
			MainGame.messageBox.Y = y;

			if (MainGame.gameStatusStorage.gameStatus.SpellConfirmation)
			{
				MainGame.messageBox.Show(MessageBox.MessageBox.MessageBoxType.Orange);
				MainGame.messageBox.btnOk.click = new Button.CLick(_MakeMoreCells);
				MainGame.messageBox.btnCancel.click = new Button.CLick(ResetSpells);
			}
			else
			{
				_MakeMoreCells();
			}
		}

		/// <summary>
		/// One match pass stamped with the current total game time. A cell's lastCheck equal to
		/// that stamp marks it as visited in this pass, so a cell already counted in an earlier
		/// group is not searched again.
		/// </summary>
		private void CheckArea(GameTime gameTime)
		{
			checkForPossibleShot = true;
			int areaCount = 0;

			double totalMilliseconds = gameTime.TotalGameTime.TotalMilliseconds;

			for (int x = 0; x < World.area.GetLength(0); x++)
			{
				for (int y = 0; y < World.area.GetLength(1); y++)
				{
					var cell = World.area[x, y];

					if (cell != null)
					{
						// Cells flagged needRemove are dropped from the grid here. The flag test
						// further down still sees them through the local variable and postpones
						// the game-over check.
						if (cell.needRemove == true)
						{
							World.area[x, y] = null;
						}
						else
						{
							if (!cell.isStoun) areaCount++;

							if (cell.lastCheck != totalMilliseconds)
							{
								// Only cells that are moving, not stones and not being removed
								// start a search.
								if (!cell.isStoun && cell.direction != CellDirections.None && !cell.makeRemove)
								{
									cubes.Clear();
									cubes.Add(new Vector2(x, y));

									cell.lastCheck = totalMilliseconds;
									CheckCell(x, y, cell, cubes);
								}

								// Groups of three or more score count²: 3 cells give 9, 6 give 36
								// with a SUPER banner, and 10 give 100 with AWESOME. Each member's
								// Level drops by one. The popup's last argument is Math.Min(5,
								// count / 3), which is 2 for six cells.
								if (cubes.Count > 2)
								{
									foreach (var cube in cubes)
									{
										World.area[(int)cube.X, (int)cube.Y].Level--;
									}

									var position = cubes[0] * cellSize + worldOffset;
									int scoreValue = cubes.Count * cubes.Count;
									World.animals.AddPercent(cell.color, scoreValue);
									score += scoreValue;
									World.scores.Add(new Score(scoreValue, Color.White, position, Math.Min(5, cubes.Count / 3)));
									MainGame.audioManager.PlaySound("remove");
									
									if (cubes.Count > 9)
									{																		
										MainGame.message.Show(Message.MessageType.Orange, "AWESOME", "+" + scoreValue.ToString());
									}
									else if (cubes.Count > 5)
									{
										MainGame.message.Show(Message.MessageType.Green, "SUPER", "+" + scoreValue.ToString());
									}

									cubes.Clear();
								}
							}
						}

						if (cell.makeRemove == true || cell.needRemove == true)
						{
							checkForPossibleShot = false;
						}
					}
				}
			}

			// No non-stone cell is left, so the level is cleared and a larger board is generated.
			if (areaCount == 0)
			{
				Level += 1;
				GenerateWorld();
			}

			// Checked only when no cell is being removed. The end message is shown on every such
			// pass. The first left click during one records the result: the Player entry returned
			// by Add becomes ScoresScreen.currentResult, the world restarts at the saved level
			// with score 0 and is saved, and the scores screen opens.
			if (checkForPossibleShot && !CheckForPossibleShoot())
			{
                MainGame.message.Show(BririNix.Classes.Message.MessageType.Black, "", "", 0, false);
                
                if (MainGame.inputManager.MouseButtonWasClicked(BririNix.Managers.Input.MouseButtons.Left))
                {
                    ScoresScreen.currentResult = MainGame.gameStatusStorage.gameStatus.Add(new Classes.Storage.Player()
                    {
                        Level = level,
                        Score = score
                    });
                    
                    StartOldGame(true);
                    MainGame.instance.SaveGame();
                    MainGame.screenManager.ActivateScreenByName(typeof(ScoresScreen).Name);
                }
			}
		}

		/// <summary>
		/// Returns true when some column has an empty top or bottom slot and holds any cell, or
		/// some row has an empty left or right slot and holds any cell. Stones count as cells here.
		/// If area[2,0] is empty and a cell sits at [2,5], the result is true.
		/// </summary>
		private bool CheckForPossibleShoot()
		{
			for (int i = 0; i < World.worldSizeX; i++)
			{
				if (World.area[i, 0] == null || World.area[i, World.worldSizeY - 1] == null)
				{
					for (int j = 0; j < World.worldSizeY; j++)
					{
						if (World.area[i, j] != null) return true;
					}
				}
			}

			for (int i = 0; i < World.worldSizeY; i++)
			{
				if (World.area[0, i] == null || World.area[World.worldSizeX - 1, i] == null)
				{
					for (int j = 0; j < World.worldSizeX; j++)
					{
						if (World.area[j, i] != null) return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Depth-first flood fill from (x, y) over the four orthogonal neighbours. A neighbour
		/// joins when it exists, is neither a stone nor being removed, has the same color and is
		/// not yet stamped with cell.lastCheck. It is stamped before the recursion, which keeps the
		/// search from revisiting slots. The bounds tests skip neighbours off the grid.
		/// </summary>
		private void CheckCell(int x, int y, Cell cell, List<Vector2> _cubes)
		{
			int _x = x - 1;
			int _y = y;

			if (_x >= 0 && _x < World.worldSizeX && _y >= 0 && _y < World.worldSizeY)
			{
				Cell testCell = World.area[_x, _y];

				if ((testCell != null && !testCell.isStoun)
					&& (!testCell.makeRemove)
					&& (testCell.lastCheck != cell.lastCheck)
				    && testCell.color == cell.color)
				{
					testCell.lastCheck = cell.lastCheck;

					_cubes.Add(new Vector2(_x, _y));
					CheckCell(_x, _y, testCell, _cubes);
				}
			}

			_x = x + 1;
			_y = y;

			if (_x >= 0 && _x < World.worldSizeX && _y >= 0 && _y < World.worldSizeY)
			{
				Cell testCell = World.area[_x, _y];

				if ((testCell != null && !testCell.isStoun)
					&& (!testCell.makeRemove)
					&& (testCell.lastCheck != cell.lastCheck)
				    && testCell.color == cell.color)
				{
					testCell.lastCheck = cell.lastCheck;

					_cubes.Add(new Vector2(_x, _y));
					CheckCell(_x, _y, testCell, _cubes);
				}
			}

			_x = x;
			_y = y - 1;

			if (_x >= 0 && _x < World.worldSizeX && _y >= 0 && _y < World.worldSizeY)
			{
				Cell testCell = World.area[_x, _y];

				if ((testCell != null && !testCell.isStoun)
					&& (!testCell.makeRemove)
					&& (testCell.lastCheck != cell.lastCheck)
				    && testCell.color == cell.color)
				{
					testCell.lastCheck = cell.lastCheck;

					_cubes.Add(new Vector2(_x, _y));
					CheckCell(_x, _y, testCell, _cubes);
				}
			}

			_x = x;
			_y = y + 1;

			if (_x >= 0 && _x < World.worldSizeX && _y >= 0 && _y < World.worldSizeY)
			{
				Cell testCell = World.area[_x, _y];

				if ((testCell != null && !testCell.isStoun)
					&& (!testCell.makeRemove)
					&& (testCell.lastCheck != cell.lastCheck)
				    && testCell.color == cell.color)
				{
					testCell.lastCheck = cell.lastCheck;

					_cubes.Add(new Vector2(_x, _y));
					CheckCell(_x, _y, testCell, _cubes);
				}
			}
		}

		public void Update(GameTime gameTime)
		{
			// Pressing N skips to the next level and regenerates the board.
			if (MainGame.inputManager.KeyWasPressed(Keys.N))
			{
				this.Level += 1;
				GenerateWorld();
			}
			
			check = true;
			lastUpdate = gameTime.TotalGameTime.TotalMilliseconds;
			
			for (int x = 0; x < World.area.GetLength(0); x++)
			{
				for (int y = 0; y < World.area.GetLength(1); y++)
				{
					if (World.area[x, y] != null)
					{
						tempcell = World.area[x, y];
						// The target draw position always follows the slot the cell occupies, so
						// moving the cell in the array also moves its target.
						tempcell.newposition = new Vector2(x * cellSize.X, y * cellSize.Y) + worldOffset;
						if (tempcell.lastUpdate != lastUpdate) tempcell.Update(gameTime);

						if (tempcell.IsMoved) check = false;

						// The lastUpdate stamp stops a rune moved forward in this frame from being
						// updated and moved again when the loop reaches its new slot.
						if (tempcell.lastUpdate != lastUpdate && !tempcell.isStoun && !tempcell.makeRemove)
						{
							tempcell.lastUpdate = lastUpdate;

							// Speed is cast to int, so the cell advances one whole slot per frame
							// in its speed direction.
							int nx = x + (int)tempcell.speed.X;
							int ny = y + (int)tempcell.speed.Y;

							// For a cell leaving the grid, the out-of-range slot is the key of the
							// receiving collector; a cell at (0, 4) with speed (−1, 0) goes to the
							// collector at (−1, 4).
							if (nx < 0 || ny < 0 || nx > World.worldSizeX - 1 || ny > World.worldSizeY - 1)
							{
								collectors[new Vector2(nx, ny)].Receive(tempcell);
								World.area[x, y] = null;
							}
							else if (World.area[nx, ny] == null || World.area[nx, ny].makeRemove)
							{
								// A cell moves into an empty slot, or over a cell being removed,
								// which it replaces in the array. A blocked cell keeps its slot
								// and its speed.
								World.area[nx, ny] = World.area[x, y];
								World.area[x, y] = null;
							}
						}

						// Cells vibrate while the violet, green or orange spell is active; the
						// silver spell is not included.
						tempcell.vibrate = World.spells.violetSpell.isActive;

						if (!tempcell.vibrate) tempcell.vibrate = World.spells.greenSpell.isActive;
						if (!tempcell.vibrate) tempcell.vibrate = World.spells.orangeSpell.isActive;

						// Only a click on a moving cell counts, and clearing input consumes it
						// before the spell runs. Violet may target stones; green and orange skip
						// them.
						if (tempcell.focused
							&& MainGame.inputManager.MouseButtonWasClicked(Managers.Input.MouseButtons.Left)
                              && tempcell.direction != BririNix.Classes.World.CellDirections.None)
						{
							MainGame.inputManager.Clear();
							
							if (World.spells.violetSpell.isActive) RemoveCell(tempcell);
							if (World.spells.greenSpell.isActive && !tempcell.isStoun) MakeOneColor(tempcell, x, y);
							if (World.spells.orangeSpell.isActive && !tempcell.isStoun) MakeMoreCells(tempcell, x, y);
						}						
					}
				}
			}

			MainGame.help.Update(gameTime);

			foreach (var collector in collectors)
			{
				collector.Value.Update(gameTime, !MainGame.help.IsVisible);
			}

			// Matching waits until no cell moved this frame and more than 800 ms separate this
			// frame from lastCheckArea.
			if (check == true && lastUpdate - lastCheckArea > 800)
			{
				CheckArea(gameTime);
			}

			// Walking backwards lets RemoveAt drop a finished explosion without skipping the next
			// one.
			for (int i = World.explosions.Count - 1; i >= 0; i--)
			{
				if (World.explosions[i].needRemove)
				{
					World.explosions.RemoveAt(i);
				}
				else
				{
					World.explosions[i].Update(gameTime);
				}
			}

			World.lighting.Update(gameTime);

			World.animals.Update(gameTime);
			World.spells.Update(gameTime);
			World.scores.Update(gameTime);
		}

		public void Draw(GameTime gameTime)
		{
			// The level label is drawn at (10, 10) and the score at (10, 50). The cells are drawn
			// after the grid texture, collectors, lighting, help and explosions, and animals,
			// spells and score popups come last.
			MainGame.spriteBatch.DrawTextLine(MainGame.smallGameFont, this.scoresText + " " + level.ToString(),
			                                  borderColor, scoresColor, Vector2.One, 0, scoresPosition, Vector2.Zero,
			                                  SpriteBatchExtension.TextStyle.Bordered);
			
			MainGame.spriteBatch.DrawTextLine(MainGame.smallGameFont, score.ToString(),
			                                  borderColor, Color.White, Vector2.One, 0, scoresValuePosition, Vector2.Zero,
			                                  SpriteBatchExtension.TextStyle.Bordered);
			
			MainGame.spriteBatch.Draw(MainGame.instance.networkTexture, World.gridPosition, Color.White);
			
			foreach (var collector in collectors)
			{
				collector.Value.Draw(gameTime);
			}
			
			World.lighting.Draw(gameTime, MainGame.spriteBatch);
			
			MainGame.help.Draw(gameTime);

			foreach (var explosion in World.explosions)
			{
				explosion.Draw(gameTime);
			}
			
			for (int i = 0; i < World.area.GetLength(0); i++)
			{
				for (int j = 0; j < World.area.GetLength(1); j++)
				{
					if (World.area[i, j] != null)
					{
						World.area[i, j].Draw(gameTime);
					}
				}
			}

			World.animals.Draw(gameTime);
			World.spells.Draw(gameTime);
			World.scores.Draw(gameTime);
		}
	}
}
