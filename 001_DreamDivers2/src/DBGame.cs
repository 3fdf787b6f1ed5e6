/*
 * Loads level definitions and tileset image data from binary data files, and fills a level with
 * its game items on request. LoadLevels creates one Level per level row and stores every item
 * reader in static fields. LoadLevelContent later filters those readers' rows by level number, so
 * it depends on LoadLevels having run first. LoadGameImages builds a lookup from tileset name to
 * image name to image data.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

public class DBGame
{
    public const int levelCount = 10;
    public const string dataFolder = @"C:\Data\Jeux\Dream Divers 2\LevelData";
    public const string imageFolder =  @"C:\Data\Jeux\Dream Divers 2\Images";

    /// <summary>
    /// Shared static state: these stay null until LoadLevels assigns them, and LoadLevelContent
    /// reads them.
    /// </summary>
    private static DBXReader_Medusa dbxMedusa;
    private static DBXReader_Mine dbxMine;
    private static DBXReader_Bubble dbxBubble;
    private static DBXReader_SmallBubble dbxSmallBubble;
    private static DBXReader_Treasure dbxTreasure;
    private static DBXReader_Line dbxLine;
    private static DBXReader_Furry dbxFurry;

    private static DBXReader_Corail dbxCorail;
    private static DBXReader_Algue dbxAlgue;
    private static DBXReader_RotableImage dbxRotableImage;
    private static DBXReader_Shark dbxShark;
    private static DBXReader_Squid dbxSquid;
    private static DBXReader_Octopus dbxOctopus;
    private static DBXReader_Starfish dbxStarfish;

    public static List<Level> LoadLevels()
    {
        List<Level> result = new List<Level>();
        DBXReader_Level dbxLevel = new DBXReader_Level(dataFolder);
        // The level number is the row's position in the file, starting at 0, and LoadLevelContent
        // matches it against each item row's levelNumber.
        int num = 0;
        foreach (DBXRow_Level row in dbxLevel.Rows)
        {
            result.Add(new Level(num, new List<GameItem>(), row.width, row.depth, row.diveStartX, row.divePreviewY, row.diverX));
            num++;
        }

        // The readers are kept after this method returns, so each level's content can be built
        // later without reading the files again.
        dbxMedusa = new DBXReader_Medusa(dataFolder);
        dbxMine = new DBXReader_Mine(dataFolder);
        dbxBubble = new DBXReader_Bubble(dataFolder);
        dbxSmallBubble = new DBXReader_SmallBubble(dataFolder);
        dbxTreasure = new DBXReader_Treasure(dataFolder);
        dbxLine = new DBXReader_Line(dataFolder);
        dbxFurry = new DBXReader_Furry(dataFolder);

        dbxCorail = new DBXReader_Corail(dataFolder);
        dbxAlgue = new DBXReader_Algue(dataFolder);
        dbxRotableImage = new DBXReader_RotableImage(dataFolder);
        dbxShark = new DBXReader_Shark(dataFolder);
        dbxSquid = new DBXReader_Squid(dataFolder);
        dbxOctopus = new DBXReader_Octopus(dataFolder);
        dbxStarfish = new DBXReader_Starfish(dataFolder);

        // Requirements are set by index, and the empty catch stops at the first missing level.
        // With 8 levels, indices 0 to 7 get values, result[8] throws, and the remaining
        // assignments are skipped.
        try
        {
            result[0].TreasureReq = 000;
            result[1].TreasureReq = 000;
            result[2].TreasureReq = 000;
            result[3].TreasureReq = 000;
            result[4].TreasureReq = 000;
            result[5].TreasureReq = 000;
            result[6].TreasureReq = 5;
            result[7].TreasureReq = 10;
            result[8].TreasureReq = 15;
            result[9].TreasureReq = 9999;

            result[10].TreasureReq = 9999;
            result[11].TreasureReq = 9999;
            result[12].TreasureReq = 9999;
            result[13].TreasureReq = 9999;
        }
        catch { }

        {
            // Every level is returned with no items and null sectors, so its content comes only
            // from LoadLevelContent.
            for (int i = 0; i < result.Count; i++)
            {
                result[i].gameItems.Clear();
                result[i].sectors = null;
            }
        }

        return result;
    }

    public static void LoadLevelContent(Level level)
    {
        // Each reader is scanned in full, and matching rows are appended. gameItems is never
        // cleared here, so calling this twice on one level adds every item again.
        foreach (DBXRow_Medusa row1 in DBGame.dbxMedusa.Rows)
        {
            if (row1.levelNumber == level.levelNumber)
                level.gameItems.AddRange(GameItem_Medusa.Load(row1));
        }

        foreach (DBXRow_Mine row2 in DBGame.dbxMine.Rows)
        {
            if (row2.levelNumber == level.levelNumber)
                level.gameItems.AddRange(GameItem_Mine.Load(row2));
        }

        foreach (DBXRow_Bubble row3 in DBGame.dbxBubble.Rows)
        {
            if (row3.levelNumber == level.levelNumber)
                level.gameItems.AddRange(GameItem_Bubble.Load(row3));
        }

        foreach (DBXRow_SmallBubble row4 in DBGame.dbxSmallBubble.Rows)
        {
            if (row4.levelNumber == level.levelNumber)
                level.gameItems.AddRange(GameItem_SmallBubble.Load(row4));
        }

        foreach (DBXRow_Treasure row5 in DBGame.dbxTreasure.Rows)
        {
            if (row5.levelNumber == level.levelNumber)
                level.gameItems.AddRange(GameItem_Treasure.Load(row5));
        }

        // Line rows go into level.lines, not gameItems, so the treasure numbering below never sees
        // them.
        foreach (DBXRow_Line row6 in DBGame.dbxLine.Rows)
        {
            if (row6.levelNumber == level.levelNumber)
                level.lines.AddRange(GameItem_Line.Load(row6));
        }

        foreach (DBXRow_RotableImage row in DBGame.dbxRotableImage.Rows)
        {
            if (row.levelNumber == level.levelNumber)
                level.gameItems.AddRange(GameItem_RotableImage.Load(row));
        }

        foreach (DBXRow_Corail row in DBGame.dbxCorail.Rows)
        {
            if (row.levelNumber == level.levelNumber)
                level.gameItems.AddRange(GameItem_Corail.Load(row));
        }

        foreach (DBXRow_Algue row in DBGame.dbxAlgue.Rows)
        {
            if (row.levelNumber == level.levelNumber)
                level.gameItems.AddRange(GameItem_Algue.Load(row));
        }

        // Each furry item gets its own random value, RandomInt(1, 100) divided by 100, drawn again
        // on every load.
        foreach (DBXRow_Furry row in DBGame.dbxFurry.Rows)
        {
            if (row.levelNumber == level.levelNumber)
                level.gameItems.AddRange(GameItem_Furry.Load(row, MathH.RandomInt(1, 100) / 100f));
        }
        foreach (DBXRow_Shark row in DBGame.dbxShark.Rows)
        {
            if (row.levelNumber == level.levelNumber)
                level.gameItems.AddRange(GameItem_Shark.Load(row));
        }
        foreach (DBXRow_Squid row in DBGame.dbxSquid.Rows)
        {
            if (row.levelNumber == level.levelNumber)
                level.gameItems.AddRange(GameItem_Squid.Load(row));
        }
        foreach (DBXRow_Octopus row in DBGame.dbxOctopus.Rows)
        {
            if (row.levelNumber == level.levelNumber)
                level.gameItems.AddRange(GameItem_Octopus.Load(row));
        }
        foreach (DBXRow_Starfish row in DBGame.dbxStarfish.Rows)
        {
            if (row.levelNumber == level.levelNumber)
                level.gameItems.AddRange(GameItem_Starfish.Load(row));
        }

        {
            // Treasures are numbered 0, 1, 2 and so on in gameItems order, which follows the
            // treasure file's row order. initTreasureArray runs only after every treasure has its
            // index.
            int tid = 0;

            foreach (GameItem item in level.gameItems)
            {
                if (item.ItemType() == GameItemType.Treasure)
                {
                    (item as GameItem_Treasure).treasureIndex = tid;
                    tid++;
                }
            }

            level.initTreasureArray();
        }
    }

    public static Dictionary<string, Dictionary<string, GameImage>> LoadGameImages()
    {
        Dictionary<string, Dictionary<string, GameImage>> result = new Dictionary<string, Dictionary<string, GameImage>>();
        DBXReader_GameImage dbx = new DBXReader_GameImage(imageFolder);
        foreach (DBXRow_GameImage row in dbx.Rows)
        {
            // A tileset's inner dictionary is created the first time its name appears.
            if (!result.ContainsKey(row.tilesetName))
                result.Add(row.tilesetName, new Dictionary<string, GameImage>());
            // The last four characters are cut, e.g. "mine.png" becomes "mine". A name shorter
            // than four characters throws, and so does a repeated name within one tileset, because
            // Dictionary.Add rejects duplicates.
            string imageName = row.imageName.Substring(0, row.imageName.Length - 4);
            result[row.tilesetName].Add(imageName, new GameImage(imageName, row.tilesetName, row.xOnTileset, row.yOnTileset, row.xRotCenter, row.yRotCenter, row.width, row.height));
        }
        return result;
    }

    public static void Save(List<Level> levels)
    {
        string folder = XNAGame.Inst.Content.RootDirectory + @"\LevelData";
    }
}
