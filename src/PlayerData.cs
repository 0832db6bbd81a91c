/*
 * Reads and writes the player's saved state as PlayerPrefs keys, each getter falling back to a
 * default when the key has never been saved. Values kept per item use keys made of a prefix plus
 * the enum's name or an id, such as "Drop7" or "StartPropShield". The Add and Dec helpers read the
 * current value and then write it back changed, so each one is a get followed by a set on the same
 * key.
 */
using UnityEngine;

/// <summary>
/// The player's progress and belongings, saved through PlayerPrefs.
/// </summary>
public static class PlayerData {
    public static int Coin {
        // A fresh save starts with 1000 coins.
        get { return PlayerPrefs.GetInt("Coin", 1000); }
        set { PlayerPrefs.SetInt("Coin", value); }
    }

    public static int Gem {
        // A fresh save starts with 10 gems.
        get { return PlayerPrefs.GetInt("Gem", 10); }
        set { PlayerPrefs.SetInt("Gem", value); }
    }

    // The first spin is free.
    public static int TurnTablePrice {
        // The default of 0 makes the first spin cost nothing until a price is written.
        get { return PlayerPrefs.GetInt("TurnTablePrice", 0); }
        set { PlayerPrefs.SetInt("TurnTablePrice", value); }
    }

    public static CarName Car {
        // Stored as the enum's integer value and cast back on read. BeachCar is the default for a
        // fresh save.
        get { return (CarName)PlayerPrefs.GetInt("Car", (int)CarName.BeachCar); }
        set { PlayerPrefs.SetInt("Car", (int)value); }
    }

    public static CharacterName character {
        get { return (CharacterName)PlayerPrefs.GetInt("Character", (int)CharacterName.Lighting); }
        set { PlayerPrefs.SetInt("Character", (int)value); }
    }

    /// <summary>
    /// There is no setter, so only SetControlType changes this value.
    /// </summary>
    public static ControlType controlType {
        get { return (ControlType)PlayerPrefs.GetInt("ControlType", (int)ControlType.Touch); }
    }

    public static void SetControlType(ControlType type) {
        PlayerPrefs.SetInt("ControlType", (int)type);
    }

    public static int GetCarLv(CarName car, CarUpadeteType type) {
        // The key joins the prefix, the car name and the upgrade type name with no separator.
        // Every stat starts at level 0.
        return PlayerPrefs.GetInt("CarLv" + car + type, 0);
    }

    public static void AddCarLv(CarName car, CarUpadeteType type) {
        PlayerPrefs.SetInt("CarLv" + car + type, GetCarLv(car, type) + 1);
    }

    public static int GetDropNum(int id) {
        return PlayerPrefs.GetInt("Drop" + id, 0);
    }

    public static void SetDropNum(int id, int num) {
        PlayerPrefs.SetInt("Drop" + id, num);
    }

    public static void AddDrop(int id, int num) {
        // The count may be negative, which lowers the stored number.
        SetDropNum(id, GetDropNum(id) + num);
    }

    /// <summary>
    /// Spends nothing and returns false when the player has too few coins.
    /// </summary>
    public static bool UseCoin(int num) {
        // With 1000 coins, UseCoin(1500) returns false and leaves 1000, while UseCoin(300) leaves
        // 700.
        if (Coin < num) return false;
        Coin -= num;
        return true;
    }

    // The first car is owned from the start.
    public static bool HasBuyCar(CarName car) {
        // The default is 1 only for BeachCar, so that car counts as owned before any purchase is
        // saved.
        return PlayerPrefs.GetInt("HasCar" + car, car == CarName.BeachCar ? 1 : 0) == 1;
    }

    public static void BuyCar(CarName car) {
        PlayerPrefs.SetInt("HasCar" + car, 1);
    }

    /// <summary>
    /// Levels above the highest one reached are locked; level 0 is always open.
    /// </summary>
    public static bool IsLevelLocked(int level) {
        // MaxLevel defaults to 0, so on a fresh save every level above 0 is locked. A level equal
        // to MaxLevel is open.
        return level > PlayerPrefs.GetInt("MaxLevel", 0);
    }

    public static int GetStartProp(PropType prop) {
        return PlayerPrefs.GetInt("StartProp" + prop, 0);
    }

    public static void AddStartProp(PropType prop, int num) {
        PlayerPrefs.SetInt("StartProp" + prop, GetStartProp(prop) + num);
    }

    public static void DecStartProp(PropType prop) {
        // There is no floor, so calling this with 0 stored saves -1.
        AddStartProp(prop, -1);
    }
}
