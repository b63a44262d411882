// Starts the game at build index 0 and plays it through as a player would, with scripted input,
// writing what happens. It ends by itself when the player quits from the menu.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The last camera, character text and rounded title alpha that Frames saw; Frames writes a line
// only when one of them changes, and -1 stands for no title on screen.
GameObject camera = null;
string said = null;
float alpha = -1;
// The build list must be set before the first LoadScene, which checks the index against it; the
// load itself runs at the end of the next Engine.Step.
Engine.scenes = Scenes.List;
SceneManager.LoadScene(0);
Frames(0.1f);
Say("Play");
Scenes.menu.PlayGame();
Frames(1);
Say("any key");
Engine.anyKey = true;
Frames(0.1f);
// Build indices 0 and 1 are the menu and the intro, so the loop covers the eight levels and ends
// when solving the last one loads the menu.
while (SceneManager.GetActiveScene().buildIndex > 1) {
    int index = SceneManager.GetActiveScene().buildIndex;
    Frames(2.5f);
    // At build index 6 the player presses Jump, which reloads the same level without its title, so
    // the circuit is looked up only after this wait.
    if (index == 6) {
        Say("Jump, to restart the level");
        Engine.buttons.Add("Jump");
        Frames(0.5f);
    } else {
        Say("any key");
        Engine.anyKey = true;
        Frames(0.1f);
    }
    var circuit = GameObject.FindGameObjectWithTag("Circuit").GetComponent<Circuit>();
    // Level n sits at build index n + 2 and uses layout n % 4; build index 7, for example, is
    // Level Five and takes Solutions[1].
    foreach (var step in Scenes.Solutions[(index - 2) % 4]) {
        Say(step.what == 's' ? "scrolls down a layer" : $"clicks {step}");
        Scenes.Input(circuit, step);
        Frames(0.3f);
        foreach (var g in GameObject.FindGameObjectsWithTag("ConnectionEnd")) {
            var end = g.GetComponent<ConnectionEnd>();
            Console.WriteLine($"  exit at {end.end.circuitPos}, colour {end.color}: {(end.satisfied ? "satisfied" : "not satisfied")}");
        }
    }
    foreach (var g in GameObject.FindGameObjectsWithTag("Cube")) {
        var piece = g.GetComponent<MeshRenderer>();
        if (g.GetComponent<Connection>().active)
            Console.WriteLine($"  route piece at {g.transform.parent.GetComponent<Cell>().circuitPos}: " +
                (piece.enabled ? $"{piece.sharedMaterials[0]} turned {Scenes.Yaw(g.transform)}" : "hidden") +
                $", glow {g.transform.GetChild(0).GetComponent<MeshRenderer>().sharedMaterials[1]}");
    }
    // Waits up to 100 frames of 0.02 s, about 2 s, for the next scene, since a solved level loads
    // the next one a second later.
    for (int i = 0; i < 100 && SceneManager.GetActiveScene().buildIndex == index; i++)
        Frames(0.02f);
}
Say("Quit");
Scenes.menu.Quit();
Frames(1);
Console.WriteLine("the game has quit");

void Say(string what) => Console.WriteLine("player: " + what);

void Frames(float seconds)
{
    // Each pass is one Engine.Step of the default 0.02 s, so Frames(0.1f) runs about five frames;
    // it stops early once the game has quit.
    for (float t = 0; t < seconds && !Engine.quit; t += 0.02f) {
        Engine.Step();
        var scene = SceneManager.GetActiveScene();
        // Each scene builder makes a new main camera, so a different object here means a scene was
        // loaded in this frame.
        if (GameObject.FindGameObjectWithTag("MainCamera") != camera)
            Console.WriteLine($"scene {scene.buildIndex} '{scene.name}' loaded");
        camera = GameObject.FindGameObjectWithTag("MainCamera");
        var title = GameObject.FindGameObjectWithTag("LevelTitle");
        // Rounding to quarters makes a fading title print only when its alpha crosses a step of
        // 0.25.
        float a = title ? (float)Math.Round(title.GetComponent<Image>().color.a * 4) / 4 : -1;
        if (a != alpha)
            Console.WriteLine(title ? $"title '{title.GetComponentInChildren<Text>().text}' at alpha {a}" : "title gone");
        alpha = a;
        var character = GameObject.FindGameObjectWithTag("Character");
        // Null when there is no character; a character whose text is null is written as talking
        // without words.
        string words = character ? character.GetComponentInChildren<Text>().text ?? "(talks without words)" : null;
        if (words != said)
            Console.WriteLine(character ? "character: " + words : "character gone");
        said = words;
    }
}
