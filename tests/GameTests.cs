/*
 * Builds small scenes as the example does and drives them by calling Engine.Step directly,
 * checking level unlocking, scoring, the bike controls and the shop. xUnit makes a new GameTests
 * for each test, so the constructor clears saved progress each time. Engine's objects, Time.time,
 * Application.loadedLevelName and Purchaser's statics carry over, so objects from earlier tests
 * keep running in later steps.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        // This also rewrites PlayerPrefs.txt empty, so progress saved by an earlier test or run
        // cannot leak in.
        PlayerPrefs.DeleteAll();
    }

    private static void run(float seconds)
    {
        // Steps are seconds over the 0.02 s step, rounded: run(0.1f) is 5 steps and run(1.1f) is
        // 55.
        for (int step = 0; step < Math.Round(seconds / Time.fixedDeltaTime); step++)
        {
            Engine.Step();
        }
    }

    private static LevelSelectMenu openMenu(int chapter)
    {
        LevelSelectMenu menu = new GameObject("levelSelect").AddComponent<LevelSelectMenu>();
        menu.myChapter = chapter;
        menu.levelSelectPanel = new GameObject("levelSelectPanel").AddComponent<RectTransform>();
        menu.locks = new GameObject[18];
        for (int i = 0; i < menu.locks.Length; i++)
        {
            menu.locks[i] = new GameObject("lock" + (i + 1));
        }
        Engine.Step();
        return menu;
    }

    [Fact]
    public void LevelSelectOpensSavedLevelsOfItsChapter()
    {
        PlayerPrefs.SetInt("level1", 1);
        PlayerPrefs.SetInt("level2", 1);
        PlayerPrefs.SetInt("level3", 1);
        // loadedLevelName persists between tests, so it is set to menu first; a selection that
        // loads nothing then leaves it at menu.
        Application.LoadLevel("menu");
        LevelSelectMenu menu = openMenu(1);
        // With level1 to level3 saved, the first three locks are expected hidden and the fourth
        // shown.
        Assert.Equal(new[] { false, false, false, true }, Array.ConvertAll(menu.locks[..4], l => l.activeSelf));
        Assert.Equal(1555.818f, menu.levelSelectPanel.transform.localPosition.x);
        menu.selectLevel(5);
        Assert.Equal("menu", Application.loadedLevelName);
        menu.selectLevel(4);
        Assert.Equal("level4", Application.loadedLevelName);

        // Chapter 2 is given absolute level numbers: with level18 saved, 19 is expected to load
        // and 20 not, so the name stays level4.
        PlayerPrefs.SetInt("level18", 1);
        menu = openMenu(2);
        menu.selectLevel(20);
        Assert.Equal("level4", Application.loadedLevelName);
        menu.selectLevel(19);
        Assert.Equal("level19", Application.loadedLevelName);

        openMenu(3).selectLevel(1);
        Assert.Equal("level19", Application.loadedLevelName);
    }

    [Fact]
    public void ScoreKeeperKeepsTheBestScoreAndAddsOnlyTheImprovement()
    {
        ScoreKeeperScript keeper = new GameObject("scoreKeeper").AddComponent<ScoreKeeperScript>();
        Application.LoadLevel("level3");
        Assert.Equal(0, keeper.getScore());
        Assert.Equal(0, keeper.getTotalScore());
        keeper.saveScore(120);
        keeper.saveScore(150);
        keeper.saveScore(100);
        // Worked totals: 120 adds 120, 150 adds its improvement of 30 and 100 adds nothing, giving
        // 150; level4's 80 then brings the total to 230.
        Assert.Equal(150, keeper.getScore());
        Assert.Equal(150, keeper.getTotalScore());
        Application.LoadLevel("level4");
        keeper.saveScore(80);
        Assert.Equal(80, keeper.getScore());
        Assert.Equal(230, keeper.getTotalScore());
    }

    private static ControlButtonScript control(ControlButtonScript.myAction action)
    {
        ControlButtonScript button = new GameObject(action + "Button").AddComponent<ControlButtonScript>();
        button.action = action;
        return button;
    }

    [Fact]
    public void ControlButtonsDriveTheBikeWhileHeld()
    {
        GameObject bike = new GameObject("bike");
        bike.tag = "bikebody";
        Rigidbody2D body = bike.AddComponent<Rigidbody2D>();
        bike.AddComponent<BikeController>();
        ControlButtonScript accelerate = control(ControlButtonScript.myAction.Accelerate);
        ControlButtonScript brake = control(ControlButtonScript.myAction.Brake);
        ControlButtonScript leanBack = control(ControlButtonScript.myAction.leanBack);
        ControlButtonScript leanForward = control(ControlButtonScript.myAction.LeanForward);
        PointerEventData pointer = new PointerEventData();

        accelerate.OnPointerDown(pointer);
        // A held accelerator adds 10 × 0.02 per step, so each 5-step run raises the speed by 1.
        run(0.1f);
        float speed = body.velocity.x;
        run(0.1f);
        Assert.True(body.velocity.x > speed && speed > 0f);
        // Leaving the button while it is pressed is expected not to stop acceleration; only the
        // release does, and no drag slows the bike afterwards.
        accelerate.OnPointerExit(pointer);
        speed = body.velocity.x;
        run(0.1f);
        Assert.True(body.velocity.x > speed);
        accelerate.OnPointerUp(pointer);
        speed = body.velocity.x;
        run(0.1f);
        Assert.Equal(speed, body.velocity.x);
        brake.OnPointerDown(pointer);
        // Braking for 5 steps removes 15 × 0.02 × 5 = 1.5 from a forward speed of about 3.
        run(0.1f);
        brake.OnPointerUp(pointer);
        Assert.True(body.velocity.x < speed);

        leanBack.OnPointerDown(pointer);
        run(0.1f);
        // Released first because, held together with lean forward, the two torques would cancel
        // and the sign check would fail.
        leanBack.OnPointerUp(pointer);
        float turn = body.angularVelocity;
        // Cleared so the second reading holds only lean forward's torque, about −10 against lean
        // back's +10.
        body.angularVelocity = 0f;
        leanForward.OnPointerDown(pointer);
        run(0.1f);
        Assert.True(turn != 0f && Math.Sign(turn) == -Math.Sign(body.angularVelocity));
    }

    private static ProductButton productButton(string name)
    {
        ProductButton button = new GameObject("productButton").AddComponent<ProductButton>();
        button.Name = name;
        button.title = new GameObject("title").AddComponent<Text>();
        button.price = new GameObject("price").AddComponent<Text>();
        return button;
    }

    [Fact]
    public void ProductButtonsShowTheListingAndTheStoreAnswersUnpaid()
    {
        // notitle is listed with an empty title, and unlisted is not in the file at all, so the
        // store marks it not for sale.
        File.WriteAllText("Store.txt", "coins;100 Coins;$0.99\nnotitle;;$2.99\n");
        Purchaser purchaser = new GameObject("purchaser").AddComponent<Purchaser>();
        purchaser.productIAP.Add(new ProductIAP { Name = "Coins", ID = "coins" });
        purchaser.productIAP.Add(new ProductIAP { Name = "NoTitle", ID = "notitle" });
        purchaser.productIAP.Add(new ProductIAP { Name = "Unlisted", ID = "unlisted" });
        ProductButton coins = productButton("Coins");
        ProductButton noTitle = productButton("NoTitle");
        ProductButton unlisted = productButton("Unlisted");
        ProductButton unknown = productButton("nothing");
        StringWriter log = new StringWriter();
        Console.SetOut(log);

        run(1f);
        coins.OnClick();
        Assert.Equal("", log.ToString());
        run(1.1f);
        Assert.Equal(("100 Coins", "$0.99"), (coins.title.text, coins.price.text));
        Assert.Equal(("????", "$2.99"), (noTitle.title.text, noTitle.price.text));
        Assert.Equal(("", ""), (unknown.title.text, unknown.price.text));
        unknown.OnClick();
        Assert.Equal("", log.ToString());
        coins.OnClick();
        Assert.Contains("OnPurchaseFailed: coins, PaymentDeclined", log.ToString());
        unlisted.OnClick();
        // unlisted was registered but not listed, so availableToPurchase is false and BuyProductID
        // takes its not-for-sale branch; coins above reached InitiatePurchase, which always
        // declines.
        Assert.Contains("unlisted is not for sale", log.ToString());
    }
}
