using System;

/// <summary>
/// The game's tables: car upgrades over levels 0..10, the 12 drops, the 60 levels in chapters of
/// six, and the names of sprites and resources.
/// </summary>
public class GameData {
    public class DropData {
        // The one-based level where the drop is found.
        public int dropout;
    }

    /// <summary>
    /// Index = drop id - 1: drops 1-6 are the cars' own parts, 7 the common part.
    /// </summary>
    public DropData[] dropData = new DropData[12];

    private static readonly int[] dropLevels = { 2, 3, 5, 8, 12, 18, 1, 4, 6, 9, 14, 20 };

    // Raw stat values per CarUpadeteType: base, change per upgrade level and per car.
    private static readonly float[] statBase = { 2.4f, 40f, 1.2f, 110f, 1.5f };
    private static readonly float[] statPerLevel = { -0.15f, 3f, -0.06f, 8f, 0.25f };
    private static readonly float[] statPerCar = { -0.05f, 2f, -0.02f, 2f, 0.1f };

    private static readonly PropType[] characterProps = {
        PropType.Lightning, PropType.Charm, PropType.UFO, PropType.Shield, PropType.SeekerMissile, PropType.Mine
    };

    private static readonly string[] dropSprites = {
        "car01", "car02", "car03", "car04", "car05", "car06", "screw", "flower", "crown", "cowboy", "guitar", "truncheon"
    };

    private static readonly string[] propSprites = {
        string.Empty, "speedUp", "vSpeedUp", "ufo", "light", "seekMissile", "sheild", "missile", "charm", "invisible", "boom", "ink"
    };

    public GameData() {
        for (int i = 0; i < dropData.Length; i++) {
            dropData[i] = new DropData { dropout = dropLevels[i] };
        }
    }

    public int GetCarItemGold(CarName car, CarUpadeteType type, int level) {
        return 100 * (level + 1) + 50 * (int)car;
    }

    // Drop 7 needed for the upgrade from this level.
    public int GetCarCommonProp(CarName car, int level) {
        return level + 1;
    }

    // The car's own part (drop car + 1) needed for the upgrade from this level.
    public int GetCarProp(CarName car, int level) {
        return level / 2 + 1;
    }

    public float GetCarLvData(CarName car, CarUpadeteType type, int level) {
        int t = (int)type;
        return statBase[t] + statPerLevel[t] * level + statPerCar[t] * (int)car;
    }

    public string GetLevelScene(int level) {
        return "Chapter" + (level / 6 + 1);
    }

    public int GetLaps() {
        return 2 + GlobalData.SelectedLevel / 20;
    }

    public int GetCarNums() {
        return Math.Min(6, 3 + GlobalData.SelectedLevel / 6);
    }

    public PropType GetCharacterProp(CharacterName character) {
        return characterProps[(int)character];
    }

    public static string GetDropSpriteName(int id) {
        return dropSprites[id - 1];
    }

    // Props past ink have no icon of their own and use their name.
    public static string GetPropSpriteName(PropType prop) {
        return (int)prop < propSprites.Length ? propSprites[(int)prop] : prop.ToString();
    }

    public static string GetCharUIResourceName(CharacterName character) {
        return "Characters/" + character;
    }
}
