/*
 * Keeps which treasures have been found in each of 15 levels (5 per level) and which cells of a
 * 128 by 128 minimap grid have been explored per level, and stores both in one binary file opened
 * through the game's storage container. Save and Load must walk the arrays in the same order:
 * every treasure flag level by level, then every minimap cell by level, column and row, one byte
 * per bool. That gives a file of 75 + 15 × 128 × 128 = 245,835 bytes. FindTreasure writes the
 * whole file again on each call.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace GameStateManagementSample
{
    public class GameSavedData
    {
        const int LEVEL_COUNT = 15;
        const int TREASURE_COUNT = 5;
        const int MM_WIDTH = 128;
        const int MM_HEIGHT = 128;
        const string FILE_NAME = "SavedDataBobLEponge1.sd";

        /// <summary>
        /// Indexed [level, treasure], with the level in 0..14 and the treasure in 0..4; any other
        /// index throws IndexOutOfRangeException in every accessor below.
        /// </summary>
        private bool[,] foundTreasures = new bool[LEVEL_COUNT,TREASURE_COUNT];
        /// <summary>
        /// Indexed [level, x, y]. It is public, so other code can mark cells directly, but only
        /// Save and Load touch the file.
        /// </summary>
        public bool[,,] exploredMinimap = new bool[LEVEL_COUNT, MM_WIDTH, MM_HEIGHT];

        /// <summary>
        /// C# bool arrays already start out false, so these loops only restate that default for
        /// both arrays.
        /// </summary>
        public GameSavedData()
        {
            for (int i = 0; i < LEVEL_COUNT; i++)
            {
                for (int j = 0; j < TREASURE_COUNT; j++)
                {
                    foundTreasures[i,j] = false;
                }
                for(int k = 0;k<MM_WIDTH;k++)
                {
                    for (int l = 0; l < MM_HEIGHT; l++)
                    {
                        exploredMinimap[i,k,l] = false;
                    }
                }
            }
        }

        /// <summary>
        /// If the file does not exist, FileMode.Open throws and the catch leaves the arrays as they
        /// were. If the file is shorter than the layout, ReadBoolean throws part way through, and
        /// the values read before that point stay in place.
        /// </summary>
        public void Load()
        {
            try
            {
                using (BinaryReader br = new BinaryReader(XNAGame.Inst.StorageContainer.OpenFile(FILE_NAME, FileMode.Open)))
                {
                    for (int i = 0; i < LEVEL_COUNT; i++)
                    {
                        for (int j = 0; j < TREASURE_COUNT; j++)
                        {
                            foundTreasures[i,j] = br.ReadBoolean();
                        }
                    }
                    // The minimap block starts at byte 75, straight after the 15 × 5 treasure
                    // flags, and it is read in the order Save writes it.
                    for (int i = 0; i < LEVEL_COUNT; i++)
                    {
                        for (int k = 0; k < MM_WIDTH; k++)
                        {
                            int l = 0;
                            while (l < MM_HEIGHT)
                            {
                                exploredMinimap[i,k,l] = br.ReadBoolean();
                                l++;
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        public void Save()
        {
            try
            {
                // FileMode.Create truncates any existing file, so each save replaces the whole
                // file rather than appending to it.
                using (BinaryWriter bw = new BinaryWriter(XNAGame.Inst.StorageContainer.OpenFile(FILE_NAME, FileMode.Create)))
                {
                    for (int i = 0; i < LEVEL_COUNT; i++)
                    {
                        for (int j = 0; j < TREASURE_COUNT; j++)
                        {
                            bw.Write(foundTreasures[i,j]);
                        }
                    }
                    for (int i = 0; i < LEVEL_COUNT; i++)
                    {
                        for (int k = 0; k < MM_WIDTH; k++)
                        {
                            int l = 0;
                            while (l < MM_HEIGHT)
                            {
                                bw.Write(exploredMinimap[i, k, l]);
                                l++;
                            }
                        }
                    }
                    bw.Flush();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Counts the true flags across all levels, so the result is in 0..75; the level-selection
        /// screens compare it with each level's TreasureReq.
        /// </summary>
        public int TotalFoundTreasureCount()
        {
            int result = 0;

            for (int i = 0; i < LEVEL_COUNT; i++)
            {
                for (int j = 0; j < TREASURE_COUNT; j++)
                {
                    if (foundTreasures[i,j] == true)
                    {
                        result++;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Counts one level's row, giving a result in 0..5.
        /// </summary>
        public int LevelFoundTreasureCount(int levelNum)
        {
            int result = 0;

            for (int j = 0; j < TREASURE_COUNT; j++)
            {
                if (foundTreasures[levelNum,j] == true)
                {
                    result++;
                }
            }

            return result;
        }

        public bool IsTreasureFound(int levelNum,int treasureIndex)
        {
            return foundTreasures[levelNum,treasureIndex];
        }

        /// <summary>
        /// Marking a treasure that is already true still saves again.
        /// </summary>
        public void FindTreasure(int levelNum, int treasureIndex)
        {
            foundTreasures[levelNum,treasureIndex] = true;
            Save();
        }
    }
    
}
