/*
 * Generates a level from the seed that the serialized level data gives for the level ID; a
 * negative seed falls back to the base generator.
 */
using UnityEngine;

public class BakeLevelGenerator : LevelGenerator
{
    [SerializeField]
    private BakeLevelData data;

    public override void GenerateLevel(int levelID)
    {
        var seed = data.GetSeed(levelID);

        if (seed < 0)
        {
            base.GenerateLevel(levelID);
        }
        else
        {
            GenerateLevelFromSeed(levelID, seed);
        }
    }
}
