// The start: it plays the Unity engine's part and no more. It builds the scene from the game's own
// classes, as a scene file would, runs the engine's loop, and passes each line typed on standard
// input on as a player's tap.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;

// Builds a score keeper, a bike tagged bikebody with a Rigidbody2D and a BikeController, one
// control button per ControlButtonScript.myAction value and a purchaser with two products, then
// runs one command per line: the first word picks it and the second gives its argument. The menu
// and product locals stay null until a menu or product command, and each such command replaces
// them with new objects while the old ones stay in the engine and keep being stepped.
ScoreKeeperScript scoreKeeper = new GameObject("scoreKeeper").AddComponent<ScoreKeeperScript>();
GameObject bike = new GameObject("bike");
bike.tag = "bikebody";
Rigidbody2D body = bike.AddComponent<Rigidbody2D>();
bike.AddComponent<BikeController>();
Dictionary<string, ControlButtonScript> controls = new Dictionary<string, ControlButtonScript>();
foreach (ControlButtonScript.myAction action in Enum.GetValues<ControlButtonScript.myAction>())
{
    // Keys are the enum names exactly as ToString gives them, so press, release and leave need the
    // same spelling and case, such as leanBack; any other name throws KeyNotFoundException.
    controls[action.ToString()] = new GameObject(action + "Button").AddComponent<ControlButtonScript>();
    controls[action.ToString()].action = action;
}
Purchaser purchaser = new GameObject("purchaser").AddComponent<Purchaser>();
// Both entries must be in the list before the first Engine.Step, where Purchaser.Start registers
// them with the store.
purchaser.productIAP.Add(new ProductIAP { Name = "RemoveAds", ID = "removeads", type = ProductType.NonConsumable });
purchaser.productIAP.Add(new ProductIAP { Name = "Coins", ID = "coins", type = ProductType.Consumable });
LevelSelectMenu menu = null;
ProductButton product = null;
string line;
while ((line = Console.ReadLine()) != null)
{
    // A command without its second word throws when words[1] is read; an empty line or an unknown
    // first word matches no case and is skipped.
    string[] words = line.Split(' ');
    switch (words[0])
    {
        case "menu":
            menu = new GameObject("levelSelect").AddComponent<LevelSelectMenu>();
            menu.myChapter = int.Parse(words[1]);
            menu.levelSelectPanel = new GameObject("levelSelectPanel").AddComponent<RectTransform>();
            menu.locks = new GameObject[18];
            for (int i = 0; i < menu.locks.Length; i++)
            {
                menu.locks[i] = new GameObject("lock" + (i + 1));
            }
            Engine.Step();
            Console.WriteLine("open locks: " + Array.FindAll(menu.locks, l => !l.activeSelf).Length + ", panel x: " + menu.levelSelectPanel.transform.localPosition.x);
            break;
        case "level":
            menu?.selectLevel(int.Parse(words[1]));
            Console.WriteLine("loaded level: " + Application.loadedLevelName);
            break;
        case "score":
            scoreKeeper.saveScore(int.Parse(words[1]));
            Console.WriteLine("score: " + scoreKeeper.getScore() + ", total: " + scoreKeeper.getTotalScore());
            break;
        case "press":
            controls[words[1]].OnPointerDown(new PointerEventData());
            break;
        case "release":
            controls[words[1]].OnPointerUp(new PointerEventData());
            break;
        case "leave":
            controls[words[1]].OnPointerExit(new PointerEventData());
            break;
        case "product":
            product = new GameObject("productButton").AddComponent<ProductButton>();
            product.Name = words[1];
            product.title = new GameObject("title").AddComponent<Text>();
            product.price = new GameObject("price").AddComponent<Text>();
            break;
        case "tap":
            product?.OnClick();
            break;
        case "wait":
            // The count is seconds over the 0.02 s step, rounded to even: wait 1 gives 50 steps,
            // while wait 0.01 gives 0.5 and so no step at all.
            for (int step = 0; step < Math.Round(float.Parse(words[1]) / Time.fixedDeltaTime); step++)
            {
                Engine.Step();
            }
            Console.WriteLine("velocity x: " + body.velocity.x + ", angular velocity: " + body.angularVelocity);
            if (product != null)
            {
                Console.WriteLine("title: " + product.title.text + ", price: " + product.price.text);
            }
            break;
    }
}
