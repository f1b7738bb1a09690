using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from clean saves and a fresh world: the scripts' statics, which outlive scene
/// loads as in the engine, start anew, and Mainmenu loads through the example's scenes.
/// </summary>
public abstract class World
{
    protected World()
    {
        PlayerPrefs.DeleteAll();
        foreach (FieldInfo field in typeof(Menu1).Assembly.GetTypes()
            .Where(type => type.Namespace == null && type.IsSubclassOf(typeof(MonoBehaviour)))
            .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
        {
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        }
        Scenes.Start();
        Host.Step();
    }

    protected static Menu1 Menu => Menu1._mainmenu;
    protected static UIManager UI => UIManager._uiManager;
    protected static GameManager Game => GameManager._gameManager;
    protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    // Opens the map as a player would and, when ready, ends the startgame animation.
    protected static void Play(int level = 0, int map = 0, bool ready = true)
    {
        PlayerPrefs.SetInt("level" + level, 1);
        PlayerPrefs.SetInt("map" + level + map, 1);
        Menu.LevelSelect(level);
        Menu.MapSelect(map);
        Host.Step();
        Host.Step();
        if (ready)
        {
            Game.gameObject.SendMessage("Ready");
        }
    }

    protected static void Touch(GameObject piece) => Player.SendMessage("OnTriggerEnter2D", piece.GetComponent<Collider2D>());

    protected static void Hit(GameObject piece) => Player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = piece });
}
