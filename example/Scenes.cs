// The host's part: the game's scenes in build order, laid out as the level designer made them in
// the engine, with blank placeholder prefabs, materials and clips, and the clicks that solve each
// level. The game's own logic is all in src/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static readonly Shader shader = new Shader("Standard");
    static readonly Material blank = Material("blank");
    static readonly string[] colours = { "red", "green", "blue" };

    static readonly GameObject cell = Prefab<Cell>("Cell", 0);
    static readonly GameObject edge = Prefab<Edge>("Edge", 1);
    static readonly GameObject entry = Prefab<ConnectionStart>("Entry", 1, "ConnectionStart");
    static readonly GameObject exit = Prefab<ConnectionEnd>("Exit", 5, "ConnectionEnd");
    static readonly GameObject cube = Prefab<Connection>("Cube", 1, "Cube", Prefab<Transform>("Connector", 2));
    static readonly GameObject transistor = Prefab<Transistor>("Transistor", 5);
    static readonly GameObject wall = Prefab<Transform>("Wall", 0), corner = Prefab<Transform>("Corner", 0);
    static readonly GameObject layer = Prefab<Transform>("Layer", 0), block = Prefab<Transform>("Block", 0);
    static readonly GameObject title = Prefab<Image>("LevelTitle", 0, "LevelTitle", Prefab<Text>("TitleText", 0));
    static readonly GameObject character = Prefab<Animator>("Character", 0, "Character", Prefab<Text>("HintText", 0));

    /// <summary>The menu of the scene now loaded, as its Play and Quit buttons call it.</summary>
    public static Menu menu;

    public static readonly List<(string name, Action build)> List = new List<(string name, Action build)> {
        ("Menu", () => { Camera(); menu = new GameObject("Menu").AddComponent<Menu>(); }),
        ("intro", Intro),
        ("Level Zero", () => Level(0)), ("Level One", () => Level(1)), ("Level Two", () => Level(2)),
        ("Level Three", () => Level(3)), ("Level Four", () => Level(4)), ("Level Five", () => Level(5)),
        ("Level Six", () => Level(6)), ("Level Seven", () => Level(7)),
    };

    /// <summary>The player's clicks per layout: a cell's left ('l') or up ('u') wall, the link of a
    /// cell to the one below it ('c'), or one scroll down a layer ('s').</summary>
    public static readonly (int x, int y, int z, char what)[][] Solutions = {
        new[] { (1, 0, 1, 'l'), (2, 0, 1, 'l') },
        new[] { (0, 0, 1, 'u'), (1, 0, 0, 'l'), (2, 0, 0, 'l'), (2, 0, 1, 'u') },
        new[] { (0, 1, 1, 'c'), (0, 0, 0, 's'), (1, 0, 1, 'l'), (2, 0, 1, 'l') },
        new[] { (1, 0, 0, 'l'), (0, 0, 2, 'u'), (1, 0, 3, 'u') },
    };

    static readonly string[] hints = {
        "Open the walls between the cells so the current runs from the entry to the exit of its colour.",
        "A block won't let its walls open: lead the current around it.",
        "Scroll to the layer below and click a cell to link it with the one under it.",
        "A transistor feeds its output only while both of its inputs are fed.",
    };

    static Material Material(string name) => new Material(shader) { name = name };

    /// <summary>A placeholder prefab with the component T (Transform: none beside the one every
    /// object has), a renderer with that many blank material slots, and a child.</summary>
    static GameObject Prefab<T>(string name, int materials, string tag = "Untagged", GameObject child = null) where T : Component, new()
    {
        var g = Engine.Asset(new GameObject(name));
        g.tag = tag;
        if (materials > 0) g.AddComponent<MeshRenderer>().sharedMaterials = Enumerable.Repeat(blank, materials).ToArray();
        if (typeof(T) != typeof(Transform)) g.AddComponent<T>();
        if (child) child.transform.parent = g.transform;
        return g;
    }

    static AudioClip[] Clips(string name, params float[] seconds) =>
        seconds.Select((s, i) => AudioClip.Create($"{name} {i}", (int)(s * 44100), 2, 44100, false)).ToArray();

    /// <summary>Sets a private [SerializeField] field, as the engine's scene loading does.</summary>
    static void Serialized(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);

    static void Camera() => new GameObject("Main Camera").tag = "MainCamera";

    static void Music(GameObject g)
    {
        var audio = g.AddComponent<Audio>();
        Serialized(audio, "Music", Clips("music", 3, 4));
        audio.stopMusicBefore = true;
    }

    static void Character(LevelEntry talker, string hint)
    {
        talker.animate = true;
        talker.AnimationUIPreFab = character;
        Serialized(talker, "TalkSound", Clips("talk", 0.5f, 0.4f, 0.6f));
        Serialized(talker, "infoText", hint);
    }

    static void Intro()
    {
        Camera();
        Music(new GameObject("Circuit") { tag = "Circuit" });
        var g = new GameObject("Intro");
        g.AddComponent<Animator>();
        g.AddComponent<Menu>();
        Character(g.AddComponent<LevelEntry>(), null);
    }

    static void Level(int number)
    {
        int layout = number % 4;
        Camera();
        var g = new GameObject("Circuit") { tag = "Circuit" };
        var circuit = g.AddComponent<Circuit>();
        g.AddComponent<ConnectionManager>();
        g.AddComponent<MouseTracker>();
        Music(g);
        circuit.CellPrefab = cell;
        circuit.EdgePrefab = edge;
        circuit.WallPrefab = wall;
        circuit.CornerPrefab = corner;
        circuit.parentPrefab = layer;
        circuit.BlockPrefab = block;
        circuit.EntryPrefab = entry;
        circuit.ExitPrefab = exit;
        circuit.cubePrefab = cube;
        circuit.TransistorPrefab = transistor;
        circuit.noGLow = Material("no glow");
        circuit.straights = colours.Select(c => Material(c + " straight")).ToList();
        circuit.curves = colours.Select(c => Material(c + " curve")).ToList();
        circuit.stops = colours.Select(c => Material(c + " stop")).ToList();
        circuit.dimensions = new Vector3Int(3, layout == 2 ? 2 : 1, layout == 3 ? 4 : 3);
        circuit.spacings = new Vector3(1, 2, 1);
        circuit.create();
        Cell At(int x, int y, int z) => circuit.get(new Vector3Int(x, y, z));
        if (layout == 0) {
            Place(At(0, 0, 1).toggleEntry, entry, 0);
            Place(At(2, 0, 1).toggleExit, exit, 0);
        } else if (layout == 1) {
            Place(At(0, 0, 1).toggleEntry, entry, 1);
            Place(At(2, 0, 1).toggleExit, exit, 1);
            At(1, 0, 1).toggleBlock();
        } else if (layout == 2) {
            Place(At(0, 1, 1).toggleEntry, entry, 2);
            Place(At(2, 0, 1).toggleExit, exit, 2);
        } else {
            var t = At(1, 0, 1);
            t.toggleTransistor();
            t.transistor.c_col = 0;
            t.transistor.b_col = 1;
            t.transistor.e_col = 2;
            t.updateTransistorColors();
            Place(At(0, 0, 0).toggleEntry, entry, 0);
            Place(At(0, 0, 2).toggleEntry, entry, 1);
            Place(At(1, 0, 3).toggleExit, exit, 2);
        }
        var ui = new GameObject("LevelUI");
        var fade = ui.AddComponent<Fade>();
        fade.timeBeforeFade = 1;
        fade.fadeTime = 1;
        fade.LevelTitlePreFab = title;
        Character(ui.AddComponent<LevelEntry>(), hints[layout]);
    }

    /// <summary>Places an entry or exit whose colour the scene holds before its Awake reads it.</summary>
    static void Place(Action toggle, GameObject prefab, int colour)
    {
        var start = prefab.GetComponent<ConnectionStart>();
        var end = prefab.GetComponent<ConnectionEnd>();
        if (start) start.color = colour; else end.color = colour;
        toggle();
        if (start) start.color = 0; else end.color = 0;
    }

    /// <summary>Gives one of the player's inputs from Solutions.</summary>
    public static void Input(Circuit circuit, (int x, int y, int z, char what) step)
    {
        var c = circuit.get(new Vector3Int(step.x, step.y, step.z));
        if (step.what == 's') Engine.axes["Mouse ScrollWheel"] = 0.1f;
        else Engine.Click(step.what == 'c' ? c.gameObject : (step.what == 'l' ? c.left : c.up).gameObject);
    }

    /// <summary>The turn of a piece about the vertical axis, in whole degrees from 0 to 359.</summary>
    public static int Yaw(Transform t)
    {
        var x = t.rotation * new Vector3(1, 0, 0);
        return (int)Math.Round(Math.Atan2(-x.z, x.x) * 180 / Math.PI + 360) % 360;
    }
}
