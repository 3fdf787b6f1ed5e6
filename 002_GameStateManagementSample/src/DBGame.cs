/*
 * Builds the game's level list and image catalogue from binary .dbx tables. LoadLevels creates one
 * Level per level row, then reads each item table and adds the items built from every row to the
 * level named by the row's levelNumber. After that it numbers treasures and sets treasure
 * requirements. LoadGameImages groups image rows into a dictionary keyed by tileset name and then
 * image name. Item loaders such as GameItem_Algue.Load look up XNAGame.Inst.GameData.tilesets, so
 * LoadGameImages must have run and GameData must be reachable before LoadLevels is called.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

public class DBGame
{
    // DATABASE : LEVELS DATA
    public const int levelCount = 10;
    public const string dataFolder = "C:\\Data\\Jeux\\Beach Diving\\LevelData";
    // DATABASE : IMAGES DATA
    public const string imageFolder = "C:\\Data\\Jeux\\Beach Diving\\Images";

    /// <summary>
    /// Returns levels in level-table row order, with their items, lines and treasure requirements
    /// filled in.
    /// </summary>
    public static List<Level> LoadLevels()
    {
        List<Level> levels = new List<Level> ();

        //----- Read rows
        DBXReader_Level r_Level = new DBXReader_Level(dataFolder);
        // The position of a row in the level table becomes the level index, and later item rows
        // are matched against that index.
        int levelIndex = 0;
        foreach (DBXRow_Level row in r_Level.Rows)
        {
            levels.Add(new Level(levelIndex, new List<GameItem>(), row.width, row.depth, row.diveStartX, row.divePreviewY));
            levelIndex++;
        }

        // Each item row's levelNumber is used directly as an index into levels. A value outside 0
        // to levels.Count - 1 throws ArgumentOutOfRangeException, and nothing here catches it.
        DBXReader_Medusa r_Medusa = new DBXReader_Medusa(dataFolder);
        DBXReader_Mine r_Mine = new DBXReader_Mine(dataFolder);
        DBXReader_Bubble r_Bubble = new DBXReader_Bubble(dataFolder);
        DBXReader_SmallBubble r_SmallBubble = new DBXReader_SmallBubble(dataFolder);
        DBXReader_Treasure r_Treasure = new DBXReader_Treasure(dataFolder);
        DBXReader_Line r_Line = new DBXReader_Line(dataFolder);
        DBXReader_Furry r_Furry = new DBXReader_Furry(dataFolder);
        DBXReader_Corail r_Corail = new DBXReader_Corail(dataFolder);
        DBXReader_Algue r_Algue = new DBXReader_Algue(dataFolder);
        DBXReader_RotableImage r_RotableImage = new DBXReader_RotableImage(dataFolder);
        DBXReader_Shark r_Shark = new DBXReader_Shark(dataFolder);
        DBXReader_Squid r_Squid = new DBXReader_Squid(dataFolder);
        DBXReader_Octopus r_Octopus = new DBXReader_Octopus(dataFolder);
        DBXReader_Starfish r_Starfish = new DBXReader_Starfish(dataFolder);

        //----- translate rows into GameItem and add items to corresponding Level item
        foreach (DBXRow_Medusa row in r_Medusa.Rows)
            levels[row.levelNumber].gameItems.AddRange(GameItem_Medusa.Load(row));

        foreach (DBXRow_Mine row in r_Mine.Rows)
            levels[row.levelNumber].gameItems.AddRange(GameItem_Mine.Load(row));

        foreach (DBXRow_Bubble row in r_Bubble.Rows)
            levels[row.levelNumber].gameItems.AddRange(GameItem_Bubble.Load(row));

        foreach (DBXRow_SmallBubble row in r_SmallBubble.Rows)
            levels[row.levelNumber].gameItems.AddRange(GameItem_SmallBubble.Load(row));

        foreach (DBXRow_Treasure row in r_Treasure.Rows)
            levels[row.levelNumber].gameItems.AddRange(GameItem_Treasure.Load(row));

        // Line rows go into the level's separate lines list, not into gameItems.
        foreach (DBXRow_Line row in r_Line.Rows)
            levels[row.levelNumber].lines.AddRange(GameItem_Line.Load(row));

        foreach (DBXRow_RotableImage row in r_RotableImage.Rows)
            levels[row.levelNumber].gameItems.AddRange(GameItem_RotableImage.Load(row)); 

		foreach (DBXRow_Corail row in r_Corail.Rows)
            levels[row.levelNumber].gameItems.AddRange(GameItem_Corail.Load(row));

        foreach (DBXRow_Algue row in r_Algue.Rows)
            levels[row.levelNumber].gameItems.AddRange(GameItem_Algue.Load(row));

        // Each furry row gets its own random value from MathH.RandomInt(1,100) divided by 100. For
        // example, a draw of 37 passes 0.37f.
        foreach (DBXRow_Furry row in r_Furry.Rows)
            levels[row.levelNumber].gameItems.AddRange(GameItem_Furry.Load(row, MathH.RandomInt(1,100)/100f));

        foreach (DBXRow_Shark row in r_Shark.Rows)
            levels[row.levelNumber].gameItems.AddRange(GameItem_Shark.Load(row));

        foreach (DBXRow_Squid row in r_Squid.Rows)
            levels[row.levelNumber].gameItems.AddRange(GameItem_Squid.Load(row));

        foreach (DBXRow_Octopus row in r_Octopus.Rows)
            levels[row.levelNumber].gameItems.AddRange(GameItem_Octopus.Load(row));

        foreach (DBXRow_Starfish row in r_Starfish.Rows)
            levels[row.levelNumber].gameItems.AddRange(GameItem_Starfish.Load(row));

        // Treasures are numbered 0, 1, 2… per level, in the order they sit in gameItems. That
        // order is the treasure table's row order, because treasures are the only items of that
        // type added. initTreasureArray runs only after a level's treasures are numbered.
        foreach(Level l in levels)
        {
            int treasureIndex = 0;
            foreach(GameItem gi in l.gameItems)
            {
                if (gi.ItemType() == GameItemType.Treasure)
                {
                    ((GameItem_Treasure)gi).treasureIndex = treasureIndex;
                    treasureIndex++;
                }
            }
            l.initTreasureArray();
        }

        // Requirements are set by fixed index up to 13. If fewer levels were loaded, the first
        // out-of-range index throws, and the empty catch leaves that level and every later one
        // unset.
        try
        {
            levels[0].TreasureReq = 0;
            levels[1].TreasureReq = 0;
            levels[2].TreasureReq = 0;
            levels[3].TreasureReq = 0;
            levels[4].TreasureReq = 0;
            levels[5].TreasureReq = 3;
            levels[6].TreasureReq = 7;
            levels[7].TreasureReq = 12;
            levels[8].TreasureReq = 18;
            levels[9].TreasureReq = 24;
            levels[10].TreasureReq = 29;
            levels[11].TreasureReq = 34;
            levels[12].TreasureReq = 39;
            levels[13].TreasureReq = 45;
        }
        catch
        {
        }

        return levels;
    }

    /// <summary>
    /// Reads every image row into a two-level dictionary: tileset name, then image name without its
    /// extension.
    /// </summary>
    public static Dictionary<String, Dictionary<String, GameImage>> LoadGameImages()
    {
        Dictionary<string, Dictionary<String, GameImage>> tilesets = new Dictionary<string, Dictionary<string, GameImage>>();

        //----- Read rows
        DBXReader_GameImage r_GameImage = new DBXReader_GameImage(imageFolder);

        //----- translate rows into GameImage and add items to corresponding Tilesets
        foreach (DBXRow_GameImage row in r_GameImage.Rows)
        {
            // A tileset's inner dictionary is created on the first row that names it.
            if (!tilesets.ContainsKey(row.tilesetName))
                tilesets.Add(row.tilesetName, new Dictionary<string, GameImage>());

            // The last four characters are dropped, so "algue.png" is stored as "algue". A name
            // shorter than four characters makes Substring throw.
            string iName = row.imageName.Substring(0, row.imageName.Length - 4);
            // Dictionary.Add throws ArgumentException if the same trimmed image name appears twice
            // in one tileset.
            tilesets[row.tilesetName].Add(iName, new GameImage(iName, row.tilesetName, row.xOnTileset, row.yOnTileset, row.xRotCenter, row.yRotCenter, row.width, row.height));
        }

        return tilesets;
    }

    public static void Save(List<Level> levels)
    {
        string levelDataFolder = XNAGame.Inst.Content.RootDirectory + "\\LevelData";
    }
}
