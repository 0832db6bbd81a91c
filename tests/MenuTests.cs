/*
 * Menu-scene tests for the car upgrade popup, the prize wheel, the window stack with the back key,
 * and the 3D models behind the windows. Each test starts the menu through G.Menu, sets saved
 * values through PlayerData or globals through GlobalData, opens windows through UIManager, and
 * then taps named objects with G, which steps a frame after each action. Results are read back
 * from PlayerData, from label and sprite text, and from the Android calls that were recorded.
 * Tests run one at a time because they share static state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarUpdateTests
{
    /// <summary>
    /// The car and the stat are set in the globals before the popup is shown; the tests then read
    /// that car and stat back from its labels.
    /// </summary>
    static CarUpdate Open(CarName car, CarUpadeteType type)
    {
        GlobalData.carName = car;
        GlobalData.carUpdateType = type;
        UIManager.Instance.ShowPopup1(WindowName.CarUpdate);
        return G.Win<CarUpdate>(WindowName.CarUpdate);
    }

    [Fact]
    public void LevelUpSpendsCoinsAndBothPartsAndRaisesTheStat()
    {
        G.Menu();
        // Drop 7 holds 3 and drop 2 holds 2, which show as "3/1" and "2/1" against a need of one
        // each.
        PlayerData.SetDropNum(7, 3);
        PlayerData.SetDropNum(2, 2);
        Open(CarName.Car02, CarUpadeteType.Handling);
        Assert.Equal("HANDLING", G.Text("Title"));
        Assert.Equal(new[] { "150", "3/1", "2/1" }, new[] { G.Text("Coins"), G.Text("Parts"), G.Text("CarParts") });
        Assert.Equal("car02", G.Sprite("CarPartIcon").spriteName);
        Assert.Equal(new[] { "21", "+4" }, new[] { G.Text("Current"), G.Text("Gain") });

        G.Tap("LevelUp");
        Assert.Equal(1, PlayerData.GetCarLv(CarName.Car02, CarUpadeteType.Handling));
        // The 150 cost leaves 850 coins, and one of each part is spent; the next level then asks
        // 250 coins and 2 of drop 7, and the stat goes from 21 to 25, the +4 shown before.
        Assert.Equal(new[] { 850, 2, 1 }, new[] { PlayerData.Coin, PlayerData.GetDropNum(7), PlayerData.GetDropNum(2) });
        Assert.Equal(new[] { "250", "2/2", "1/1", "25" }, new[] { G.Text("Coins"), G.Text("Parts"), G.Text("CarParts"), G.Text("Current") });
    }

    [Fact]
    public void EachShortfallSpendsNothing()
    {
        G.Menu();
        // With 99 coins the coin label turns red while the parts label, with 1 against a need of
        // 1, stays white; the tap only raises a toast and opens no popup.
        PlayerData.Coin = 99;
        PlayerData.SetDropNum(7, 1);
        PlayerData.SetDropNum(1, 1);
        Open(CarName.BeachCar, CarUpadeteType.Acceleration);
        Assert.Equal(new[] { Color.red, Color.white }, new[] { G.Label("Coins").color, G.Label("Parts").color });
        G.Tap("LevelUp");
        Assert.True(G.Called("ShowToast(金币数量不足)"));
        Assert.False(G.Shown(WindowName.PopupWin));

        // With enough coins, the car part alone is now short, and the popup gives that reason.
        PlayerData.Coin = 1000;
        PlayerData.SetDropNum(1, 0);
        G.Tap("LevelUp");
        Assert.Equal("Not enough car parts", G.Text("Reason"));
        UIManager.Instance.ClosePopup1();

        // With drop 7 short, PopupWin opens and nothing is spent: coins stay 1000, the parts stay
        // 0 and 1, and the level stays 0.
        PlayerData.SetDropNum(1, 1);
        PlayerData.SetDropNum(7, 0);
        G.Tap("LevelUp");
        Assert.True(G.Shown(WindowName.PopupWin));
        Assert.Equal(new[] { 1000, 0, 1, 0 }, new[] { PlayerData.Coin, PlayerData.GetDropNum(7), PlayerData.GetDropNum(1), PlayerData.GetCarLv(CarName.BeachCar, CarUpadeteType.Acceleration) });
    }

    [Fact]
    public void LevelTenIsTheCap()
    {
        G.Menu();
        PlayerData.SetDropNum(7, 99);
        PlayerData.SetDropNum(1, 99);
        PlayerData.Coin = 99999;
        // Nine levels are added directly, so a single tap brings N2o to the cap of 10.
        for (int i = 0; i < 9; i++) PlayerData.AddCarLv(CarName.BeachCar, CarUpadeteType.N2o);
        CarUpdate cu = Open(CarName.BeachCar, CarUpadeteType.N2o);
        Assert.True(cu.CanUpdateItem());
        G.Tap("LevelUp");
        // At the cap, the button is disabled, the max label shows, and the need and current labels
        // are hidden; a further tap leaves the level at 10.
        Assert.False(cu.CanUpdateItem());
        Assert.False(cu.bt.isEnabled);
        Assert.True(cu.maxValue.enabled);
        Assert.False(cu.needNum.Any(n => n.enabled) || cu.currentScore.enabled);
        G.Tap("LevelUp");
        Assert.Equal(10, PlayerData.GetCarLv(CarName.BeachCar, CarUpadeteType.N2o));
    }

    [Fact]
    public void FindGoesToTheDropLevelOrToTheWheelWhileItIsLocked()
    {
        G.Menu();
        Open(CarName.BeachCar, CarUpadeteType.Weight);
        // With no part slot chosen yet, Find only raises a toast.
        G.Tap("Find");
        Assert.True(G.Called("ShowToast(功能暂未开发)"));

        // The car-part slot shows no place, and its Find opens the prize wheel.
        G.Tap("CarPartSlot");
        Assert.Equal("", G.Text("FindPlace"));
        G.Tap("Find");
        Assert.True(G.Shown(WindowName.TurnTableWin));
        G.Back();
        // Tapping TurnTable opens the wheel on top while the upgrade popup stays shown.
        G.Tap("TurnTable");
        Assert.True(G.Shown(WindowName.CarUpdate) && G.Shown(WindowName.TurnTableWin));
        G.Back();

        // The general part slot names level 1-1, and its Find goes to LevelInfoWin with
        // SelectedLevel 0 and closes both popups.
        G.Tap("PartSlot");
        Assert.Equal("关卡\n1-1", G.Text("FindPlace"));
        G.Tap("Find");
        Assert.Equal(WindowName.LevelInfoWin, UIManager.Instance.current);
        Assert.Equal(0, GlobalData.SelectedLevel);
        Assert.False(G.Shown(WindowName.CarUpdate) || G.Shown(WindowName.TurnTableWin));
        // The back key reaches the current window (LevelInfoWin, not in this scene), not a popup.
        UIManager.Instance.ShowWindow(WindowName.CarUpdate);
        G.Back();
        Assert.True(G.Shown(WindowName.CarUpdate));
    }
}

public class TurnTableTests
{
    /// <summary>
    /// One frame is stepped after showing the window, before the tests read or tap it.
    /// </summary>
    static TurnTableWin Open()
    {
        UIManager.Instance.ShowPopup1(WindowName.TurnTableWin);
        Engine.Step(G.Frame);
        return G.Win<TurnTableWin>(WindowName.TurnTableWin);
    }

    [Fact]
    public void AFreeSpinPaysTheSlotItStopsOnAndRaisesThePrice()
    {
        G.Menu();
        TurnTableWin tt = Open();
        Assert.True(G.Label("Free").enabled);
        // During the spin the Buy button is disabled and the back key leaves the wheel open.
        G.Tap("Buy");
        Assert.False(tt.buyBt.isEnabled);
        G.Back();
        Assert.True(G.Shown(WindowName.TurnTableWin));

        // Fifteen seconds is enough for the spin to end and the prize window to show.
        Engine.Run(15);
        Assert.True(G.Shown(WindowName.GetObjectWin));
        // The prize is the item whose world x equals the selector's; world position is the sum of
        // the parents' positions.
        TurnTableItem paid = tt.turnTableItem.Single(i => i.transform.position.x == tt.select.position.x);
        Assert.Equal(paid.icon.spriteName, G.Sprite("Prize").spriteName);
        Assert.Equal("x" + paid.num, G.Text("GetObjectWin/Amount"));
        Assert.Equal(GameItem.Drop4, paid.gameitem);
        Assert.Equal(3, PlayerData.GetDropNum(4));
        // The free spin costs no gems, leaving 10, and sets the price to 5, which the Price label
        // then shows.
        Assert.Equal(new[] { 10, 5 }, new[] { PlayerData.Gem, PlayerData.TurnTablePrice });
        Assert.Equal("x5", G.Text("Price"));
    }

    [Fact]
    public void ThePriceGoesFiveThenUpByTwoAndIsSavedAtMostFifteen()
    {
        G.Menu();
        TurntableBuyBt bt = Open().turntableBuyBt;
        // Seven price changes give 5, then 2 more each time, and stop at 15.
        int[] saved = Enumerable.Range(0, 7).Select(i => { bt.ChangePrice(); return PlayerData.TurnTablePrice; }).ToArray();
        Assert.Equal(new[] { 5, 7, 9, 11, 13, 15, 15 }, saved);
    }

    [Fact]
    public void ShortOfGemsOpensTheReasonOnTheSecondLayerAndSpendsNothing()
    {
        G.Menu();
        // With 4 gems against a price of 5, the reason popup opens on the second popup layer, no
        // gems are spent, and Buy stays enabled.
        PlayerData.Gem = 4;
        PlayerData.TurnTablePrice = 5;
        TurnTableWin tt = Open();
        G.Tap("Buy");
        Assert.Equal("Not enough gems", G.Text("Reason"));
        Assert.Equal(LayerMask.NameToLayer(LayerName.Popup2Layer), G.Win<PopupWin>(WindowName.PopupWin).gameObject.layer);
        Assert.Equal(4, PlayerData.Gem);
        Assert.True(tt.buyBt.isEnabled);
        // The back key closes only the reason popup; the wheel's own Close button then closes the
        // wheel.
        G.Back();
        Assert.False(G.Shown(WindowName.PopupWin));
        Assert.True(G.Shown(WindowName.TurnTableWin));
        G.Tap("TurnTableWin/Close");
        Assert.False(G.Shown(WindowName.TurnTableWin));
    }

    [Fact]
    public void TheCarSlotTurnsIntoGemsOnceTheCarIsOwned()
    {
        G.Menu();
        // Slot 13 changes to 500 gems with the diamond icon once Car05 is owned; the old reference
        // still reads Gems after the wheel is closed and opened again.
        PlayerData.BuyCar(CarName.Car05);
        TurnTableWin tt = Open();
        Assert.Equal(GameItem.Gems, tt.turnTableItem[13].gameitem);
        Assert.Equal("x500", tt.turnTableItem[13].label.text);
        Assert.Equal("DiamondReward", tt.turnTableItem[13].icon.spriteName);
        tt.Close();
        Open();
        Assert.Equal(GameItem.Gems, tt.turnTableItem[13].gameitem);
        Assert.Equal(500, tt.turnTableItem[13].num);
    }
}

public class WindowTests
{
    [Fact]
    public void ExitNoClosesAndYesSetsTheAlarmAndQuits()
    {
        G.Menu();
        // Both the No button and the back key close the exit window.
        UIManager.Instance.ShowPopup1(WindowName.ExitWin);
        G.Tap("No");
        Assert.False(G.Shown(WindowName.ExitWin));
        UIManager.Instance.ShowPopup1(WindowName.ExitWin);
        G.Back();
        Assert.False(G.Shown(WindowName.ExitWin));

        UIManager.Instance.ShowPopup1(WindowName.ExitWin);
        // Sent without a frame step; the checks read the state left straight after quitting:
        // setAlarm recorded, isQuitting set, and DestroyOnQuit gone.
        GameObject.Find("Yes").SendMessage("OnClick");
        Assert.True(G.Called("setAlarm()"));
        Assert.True(Application.isQuitting);
        Assert.Null(GameObject.Find("DestroyOnQuit"));
    }

    [Fact]
    public void TrainingBackReturnsToTheMainWindowAndItsModels()
    {
        G.Menu();
        // The car model is hidden while training is shown, and the Back button returns to MainWin
        // and brings the model back.
        UIManager.Instance.JumpToNextWin(WindowName.TrainingWin);
        Engine.Step(G.Frame);
        Assert.True(G.Shown(WindowName.TrainingWin));
        Assert.Null(GameObject.Find("BeachCar(Clone)"));
        G.Tap("Back");
        Assert.Equal(WindowName.MainWin, UIManager.Instance.current);
        Assert.False(G.Shown(WindowName.TrainingWin));
        Assert.NotNull(GameObject.Find("BeachCar(Clone)"));

        // The back key must do the same as the Back button.
        UIManager.Instance.JumpToNextWin(WindowName.TrainingWin);
        G.Back();
        Assert.Equal(WindowName.MainWin, UIManager.Instance.current);
    }

    [Fact]
    public void TheBackKeyClosesTheSecondLayerFirst()
    {
        G.Menu();
        // The prize window gets a single prize to show.
        GetObjectWin.getSpriteName = new[] { "screw" };
        GetObjectWin.getSpriteNum = new[] { 3 };
        UIManager.Instance.ShowPopup1(WindowName.CarUpdate);
        UIManager.Instance.ShowPopup1(WindowName.GetObjectWin);
        UIManager.Instance.ShowPopup2(WindowName.PopupWin);
        // Each press of the back key closes the topmost window: first PopupWin on the second
        // layer, then GetObjectWin, then CarUpdate.
        G.Back();
        Assert.Equal(new[] { true, true, false }, new[] { G.Shown(WindowName.CarUpdate), G.Shown(WindowName.GetObjectWin), G.Shown(WindowName.PopupWin) });
        G.Back();
        Assert.Equal(new[] { true, false }, new[] { G.Shown(WindowName.CarUpdate), G.Shown(WindowName.GetObjectWin) });
        G.Back();
        Assert.False(G.Shown(WindowName.CarUpdate));
    }
}

public class MenuSceneTests
{
    /// <summary>
    /// Returns the clone's name, or null when no active clone of that model is found.
    /// </summary>
    static string Model(string name) { GameObject go = GameObject.Find(name + "(Clone)"); return go == null ? null : go.name; }

    [Fact]
    public void WindowChangesSwapTheModelsBehindThem()
    {
        G.Menu();
        Assert.NotNull(Model("BeachCar"));
        Assert.NotNull(Model("Lighting"));
        // CarData drops the character model and sets the car at y 11.2, compared to three
        // decimals.
        UIManager.Instance.JumpToNextWin(WindowName.CarData);
        Engine.Step(G.Frame);
        Assert.Null(Model("Lighting"));
        Assert.Equal(11.2f, GameObject.Find("BeachCar(Clone)").transform.position.y, 3);

        UIManager.Instance.JumpToNextWin(WindowName.SelectCharacterWin);
        Engine.Step(G.Frame);
        Assert.Null(Model("BeachCar"));
        Assert.NotNull(Model("Lighting"));
        UIManager.Instance.JumpToNextWin(WindowName.MainWin);
        Engine.Step(G.Frame);
        Assert.NotNull(Model("BeachCar"));
    }

    [Fact]
    public void CarsAndCharactersWrapBothWaysAndTheCarChangesColour()
    {
        G.Menu();
        UIManager.Instance.JumpToNextWin(WindowName.CarData);
        // Going left from BeachCar wraps to Car06, and going right comes back to BeachCar.
        Assert.Equal(CarName.Car06, UI3dScene.Instance.ShowLeftCar());
        Assert.Equal(CarName.BeachCar, UI3dScene.Instance.ShowRightCar());
        UI3dScene.Instance.ChangeCarColor();
        Engine.Step(G.Frame);
        // After the colour change, the car renderer's own material is red.
        Assert.Equal(Color.red, GameObject.Find("BeachCar(Clone)").GetComponent<Renderer>().material.color);

        UIManager.Instance.JumpToNextWin(WindowName.SelectCharacterWin);
        // Going left from Lighting gives Shylock and going right returns to Lighting, so after a
        // frame no Shylock model is left.
        Assert.Equal(CharacterName.Shylock, UI3dScene.Instance.ShowLeftChar());
        Assert.Equal(CharacterName.Lighting, UI3dScene.Instance.ShowRightChar());
        Engine.Step(G.Frame);
        Assert.Null(Model("Shylock"));

        // The sale model is loaded at once and is gone one frame after it is hidden.
        UI3dScene.LoadSaleShow();
        Assert.NotNull(Model("SaleShow"));
        UI3dScene.HideSaleShow();
        Engine.Step(G.Frame);
        Assert.Null(Model("SaleShow"));
    }

    [Fact]
    public void TheSameSwipeTurnsTheSameAngleWithDpiFlooredAtHundred()
    {
        G.Menu();
        Transform stage = GameObject.Find("CarStage").transform;
        // A dpi of 0 is treated as 100, so a 50 px drag turns -50 degrees; at 400 dpi, 200 px
        // gives 200 × 100 / 400 = 50, for a total of -100. The dpi is then set back to 0 for later
        // tests.
        Screen.dpi = 0;
        G.Send("CarStage", "OnDrag", new Vector2(50, 0));
        Assert.Equal(-50f, stage.localEulerAngles.y, 3);
        Screen.dpi = 400;
        G.Send("CarStage", "OnDrag", new Vector2(200, 0));
        Screen.dpi = 0;
        Assert.Equal(-100f, stage.localEulerAngles.y, 3);
    }
}
