using System;
using UnityEngine;

/// <summary>
/// The race's cars and their standings. The cars' driving (not part of this code) moves each
/// car's lap and distance along the track.
/// </summary>
public class CarsManager : MonoBehaviour {
    public static CarsManager Instance { get; private set; }

    // In start order; the player's car starts last.
    public GameObject[] cars;
    public int[] laps;
    public float[] distances;

    private int player;
    private PropType propType = PropType.NULL;
    private int propNum;

    public int carsNumber {
        get { return cars.Length; }
    }

    void Awake() {
        Instance = this;
        int count = Singleton<GameData>.Instance.GetCarNums();
        cars = new GameObject[count];
        laps = new int[count];
        distances = new float[count];

        // The others are the cars after the player's, in CarName order.
        CarName playerCar = PlayerData.Car;
        for (int i = 0; i < count - 1; i++) {
            cars[i] = LoadCar((CarName)(((int)playerCar + 1 + i) % (int)CarName.Count));
        }
        player = count - 1;
        cars[player] = LoadCar(playerCar);
    }

    public static GameObject LoadCar(CarName carName) {
        return Instantiate(Resources.Load("Cars/" + carName)) as GameObject;
    }

    public GameObject GetUserCar() {
        return cars[player];
    }

    /// <summary>
    /// Ahead is a higher lap, then a longer distance, then an earlier start; -1 for a car not in
    /// this race.
    /// </summary>
    public int GetRank(GameObject car) {
        int i = Array.IndexOf(cars, car);
        if (car == null || i < 0) return -1;
        int rank = 1;
        for (int j = 0; j < cars.Length; j++) {
            if (laps[j] > laps[i] || laps[j] == laps[i] && (distances[j] > distances[i] || distances[j] == distances[i] && j < i)) {
                rank++;
            }
        }
        return rank;
    }

    public int GetPlayerRank() {
        return GetRank(GetUserCar());
    }

    public int GetPlayerLap() {
        return laps[player];
    }

    public void GetPlayerPropData(out PropType prop, out int num) {
        prop = propType;
        num = propNum;
    }

    /// <summary>
    /// Only the speed-up stacks, up to three; any other prop replaces the one held.
    /// </summary>
    public void UseStartProp(PropType prop) {
        if (prop == PropType.SpeedUpItem && propType == PropType.SpeedUpItem) {
            propNum = Math.Min(propNum + 1, 3);
        }
        else {
            propType = prop;
            propNum = 1;
        }
    }
}
