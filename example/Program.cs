// The host's part of the engine: loads Mainmenu, plays level 1 map 1 as a player would, and prints
// what the scripts show.
using System;
using System.Linq;
using UnityEngine;

Scenes.Start();
Host.Step();
Menu1 menu = Menu1._mainmenu;
Console.WriteLine("Carrots: " + menu.totalCarrot.text);
Console.WriteLine("Levels: " + Locks(menu.levelLock));

menu.StartGame();
Host.Step(1.1f);
menu.LevelSelect(0);
Console.WriteLine("Level 1 maps: " + Locks(menu.mapLock));
menu.MapSelect(0);
// Gameplay loads at the end of this frame, and its scripts start in the next.
Host.Step();
Host.Step();

UIManager ui = UIManager._uiManager;
GameObject player = GameObject.FindGameObjectWithTag("Player");
Console.WriteLine($"Level 1 map 1: lives {ui.life.text}, checkpoints on the bar {ui.roadStatus.transform.childCount}");
// The startgame animation's Ready event lets time run; D held runs the bunny.
GameManager._gameManager.gameObject.SendMessage("Ready");
Host.Press(KeyCode.D);
Host.Step(2f);
Host.Release(KeyCode.D);
Console.WriteLine("Ran to " + player.transform.position);
foreach (GameObject piece in Scenes.carrots.Append(Scenes.cup).Append(Scenes.checkPoints[0]))
{
    player.SendMessage("OnTriggerEnter2D", piece.GetComponent<Collider2D>());
    Host.Step(1.1f);
}
Console.WriteLine($"Carrots {ui.zero.text}{ui.achivedCarrot.text}, cups {GameManager._gameManager.cup}, checkpoints {PlayerController.currentPoint}");
player.SendMessage("OnTriggerEnter2D", Scenes.finish.GetComponent<Collider2D>());
Host.Step(1.5f);
Console.WriteLine($"Finish: score {ui.gameScore.text}, best {ui.bestScore.text}, next buttons {(ui.other.activeSelf ? "shown" : "hidden")}");

GameManager._gameManager.BackToMenu();
Host.Step();
menu = Menu1._mainmenu;
Console.WriteLine("Carrots: " + menu.totalCarrot.text);
menu.StartGame();
Host.Step(1.1f);
menu.LevelSelect(0);
Console.WriteLine("Level 1 maps: " + Locks(menu.mapLock));
Console.WriteLine($"Map 1 record: best {menu.bestScore[0].text}, full cup {Mark(menu.cupRecord[0], menu.cupRecodeSpr)}, "
    + $"no slam {Mark(menu.lifeRecode[0], menu.lifeRecodeSpr)}, all carrots {Mark(menu.carrotCollectRecode[0], menu.carrotCollectRecodeSpr)}");

static string Locks(GameObject[] locks) => string.Join(" ", locks.Select((l, i) => (i + 1) + (l.activeSelf ? " locked" : " open")));

static string Mark(UnityEngine.UI.Image record, Sprite[] sprites) => record.sprite == sprites[1] ? "yes" : "no";
