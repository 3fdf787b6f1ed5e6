/*
 * Holds found-treasure flags per level and explored minimap cells per level, and stores them as
 * one flat run of booleans. Load and Save walk the arrays in the same order: treasures first, then
 * minimap cells by level, x, then y. The two loops must change together, or existing files will be
 * misread. FindTreasure writes the file at once, and the count methods treat levels 0 to 4 apart
 * from levels 5 to 14.
 */
using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input; 
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;

/// <summary>
/// Saved game progress, written to a binary file in the storage container.
/// </summary>
public class GameSavedData
{
	/// <summary>
	/// The file holds 15 × 5 = 75 treasure flags, then 15 × 128 × 128 = 245,760 minimap flags, one
	/// byte each as BinaryWriter writes booleans, 245,835 bytes in all.
	/// </summary>
	private const int LEVEL_COUNT = 15;
	private const int TREASURE_COUNT = 5;
	private const int MM_WIDTH  = 128;
	private const int MM_HEIGHT = 128;
	private const string FILE_NAME = "DreamDivers2.sd";

	// [<level#>][<treasure#>]
	private bool[,] foundTreasures = new bool[LEVEL_COUNT, TREASURE_COUNT];
	// [<level#>][<x>][<y>]
	public bool[,,] exploredMinimap = new bool[LEVEL_COUNT, MM_WIDTH, MM_HEIGHT];

	public GameSavedData()
	{
	}

	/// <summary>
	/// Failure is okay when Load is called (no save exists yet).
	/// </summary>
	public void Load()
	{
		try
		{
			// Any exception, including a file that ends early, is swallowed. Values read before
			// the failure stay, and the rest keep their earlier contents.
			BinaryReader reader = new BinaryReader(XNAGame.Inst.StorageContainer.OpenFile(FILE_NAME, FileMode.Open));
			try
			{
				// foundTreasures
				for (int levelModNum = 0; levelModNum < LEVEL_COUNT; levelModNum++)
				{
					for (int modTreasureIndex = 0; modTreasureIndex < TREASURE_COUNT; modTreasureIndex++)
					{
						foundTreasures[levelModNum, modTreasureIndex] = reader.ReadBoolean();
					}
				}
				// exploredMinimap
				for (int levelModNum = 0; levelModNum < LEVEL_COUNT; levelModNum++)
				{
					for (int x = 0; x < MM_WIDTH; x++)
					{
						for (int y = 0; y < MM_HEIGHT; y++)
						{
							exploredMinimap[levelModNum, x, y] = reader.ReadBoolean();
						}
					}
				}
			}
			finally
			{
				reader.Close();
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Failure is okay when Save is called.
	/// </summary>
	public void Save()
	{
		try
		{
			// FileMode.Create truncates an existing save, so an exception partway through leaves a
			// partial file behind.
			BinaryWriter writer = new BinaryWriter(XNAGame.Inst.StorageContainer.OpenFile(FILE_NAME, FileMode.Create));
			try
			{
				// foundTreasures
				for (int levelModNum = 0; levelModNum < LEVEL_COUNT; levelModNum++)
				{
					for (int modTreasureIndex = 0; modTreasureIndex < TREASURE_COUNT; modTreasureIndex++)
					{
						writer.Write(foundTreasures[levelModNum, modTreasureIndex]);
					}
				}
				// exploredMinimap
				for (int levelModNum = 0; levelModNum < LEVEL_COUNT; levelModNum++)
				{
					for (int x = 0; x < MM_WIDTH; x++)
					{
						for (int y = 0; y < MM_HEIGHT; y++)
						{
							writer.Write(exploredMinimap[levelModNum, x, y]);
						}
					}
				}
				writer.Flush();
			}
			finally
			{
				writer.Close();
			}
		}
		catch
		{
		}
	}

	public bool TutorialDone()
	{
		// Only the first five levels count here, so one treasure found in any of them is enough.
		return (TutorialTreasureCount() >= 1);
	}

	public int TutorialTreasureCount()
	{
		int nbTres = 0;
		for (int levelNum = 0; levelNum < 5; levelNum++)
		{
			for (int iTre = 0; iTre < TREASURE_COUNT; iTre++)
			{
				if (foundTreasures[levelNum, iTre] == true)
				{
					nbTres++;
				}
			}
		}
		return nbTres;
	}

	public int TotalFoundTreasureCount()
	{
		int nbTres = 0;
		for (int levelNum = 5; levelNum < LEVEL_COUNT; levelNum++)
		{
			for (int iTre = 0; iTre < TREASURE_COUNT; iTre++)
			{
				if (foundTreasures[levelNum, iTre] == true)
				{
					nbTres++;
				}
			}
		}
		return nbTres;
	}

	public int LevelFoundTreasureCount(int levelNum)
	{
		int nbTres = 0;
		for (int iTre = 0; iTre < TREASURE_COUNT; iTre++)
		{
			if (foundTreasures[levelNum, iTre] == true)
			{
				nbTres++;
			}
		}
		return nbTres;
	}


	public bool IsTreasureFound(int levelNum, int treasureIndex)
	{
		// Indexed as [level, treasure]; an index outside 15 × 5 throws IndexOutOfRangeException.
		return foundTreasures[levelNum, treasureIndex];
	}

	public void FindTreasure(int levelNum, int treasureIndex)
	{
		foundTreasures[levelNum, treasureIndex] = true;

		Save();
	}
}
