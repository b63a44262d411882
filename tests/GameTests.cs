using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads the example's scenes and plays them as the example does.</summary>
public class GameTests
{
    Circuit circuit;

    Circuit Load(int buildIndex, bool title = false)
    {
        Engine.scenes = Scenes.List;
        // Set before the load so the new scene's fade reads it; true makes a level show its title
        // first.
        Fade.firstTime = title;
        SceneManager.LoadScene(buildIndex);
        // The first step performs the load at its end, running each new behaviour's Awake; the
        // second runs their Start and first Update.
        Engine.Step();
        Engine.Step();
        // Null in the menu and the intro: the menu has no object tagged Circuit and the intro's
        // has no Circuit component.
        return circuit = GameObject.FindGameObjectWithTag("Circuit")?.GetComponent<Circuit>();
    }

    Cell At(int x, int y, int z) => circuit.get(new Vector3Int(x, y, z));

    static void Frames(float seconds, float deltaTime = 0.02f)
    {
        // Game time advances by deltaTime each step, so Frames(70, 0.5f) is 140 steps covering 70
        // s.
        for (float t = 0; t < seconds; t += deltaTime)
            Engine.Step(deltaTime);
    }

    void Play(int layout, int steps = 9)
    {
        // The default of 9 exceeds every solution's length, so it plays the whole one; a smaller
        // count plays only the first clicks.
        foreach (var step in Scenes.Solutions[layout].Take(steps)) {
            Scenes.Input(circuit, step);
            Frames(0.3f);
        }
    }

    static void Click(params Edge[] walls)
    {
        foreach (var wall in walls)
            Engine.Click(wall.gameObject);
    }

    static void Scroll(string axis, float value)
    {
        Engine.axes[axis] = value;
        // The axis holds only for this step, since each step clears the input at its end.
        Engine.Step();
    }

    static string Output(Action run)
    {
        // Standard output and error go to the same writer, and both are restored even if run
        // throws.
        var before = (Console.Out, Console.Error);
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetError(output);
        try {
            run();
        } finally {
            Console.SetOut(before.Out);
            Console.SetError(before.Error);
        }
        return output.ToString();
    }

    string Piece(Cell cell)
    {
        var piece = cell.marker.GetComponent<MeshRenderer>();
        var glow = cell.marker.transform.GetChild(0).GetComponent<MeshRenderer>().sharedMaterials[1];
        // A visible piece with the blue stop material turned 180 degrees, whose connector's second
        // material is not noGLow, gives "blue stop 180 glows".
        return (piece.enabled ? $"{piece.sharedMaterials[0]} {Scenes.Yaw(cell.marker.transform)}" : "hidden") + (glow == circuit.noGLow ? "" : " glows");
    }

    static bool Connector(Cell cell) => cell.marker.transform.GetChild(0).GetComponent<MeshRenderer>().enabled;

    static Text Character() => GameObject.FindGameObjectWithTag("Character")?.GetComponentInChildren<Text>();

    [Fact]
    public void CreateBuildsTheGridWithEdgesLinksWallsAndCorners()
    {
        // Build index 4 is Level Two, layout 2, with dimensions 3 by 2 by 3, so 18 cells.
        Load(4);
        Assert.Equal(18, circuit.cells.Cast<Cell>().Count(c => c));
        Assert.All(circuit.cells.Cast<Cell>(), c => Assert.Same(circuit.parents[c.circuitPos.y].transform, c.transform.parent));
        // A cell's left edge is the same object as its left neighbour's right edge and its up edge
        // as the upper neighbour's down edge; low and high link the two layers.
        Assert.Same(At(0, 0, 1), At(1, 0, 1).left.upOrLeft);
        Assert.Same(At(1, 0, 1).left, At(0, 0, 1).right);
        Assert.Same(At(1, 0, 0), At(1, 0, 1).up.upOrLeft);
        Assert.Same(At(1, 0, 1).up, At(1, 0, 0).down);
        Assert.Same(At(0, 0, 1), At(0, 1, 1).low);
        Assert.Same(At(0, 1, 1), At(0, 0, 1).high);
        var layer = circuit.parents[0].transform;
        var parts = Enumerable.Range(0, layer.childCount).Select(layer.GetChild)
            .SelectMany(c => Enumerable.Range(0, c.childCount).Select(c.GetChild)).ToList();
        // The expected counts equal the 4 by 4 points around a layer of 3 by 3 cells and the 12
        // unit sides of its border.
        Assert.Equal(16, parts.Count(p => p.gameObject.name == "Corner"));
        Assert.Equal(12, parts.Count(p => p.gameObject.name == "Wall"));
        // Each position is one step past the grid on one axis, and get gives null for it.
        foreach (var outside in new[] { new Vector3Int(-1, 0, 0), new Vector3Int(3, 0, 0), new Vector3Int(0, 2, 0), new Vector3Int(0, 0, 3) })
            Assert.Null(circuit.get(outside));
    }

    [Fact]
    public void EntriesAndExitsFaceTheOpenSideTakeTheirColourAndToggleOff()
    {
        // Layout 1: a green entry at the left middle cell and a green exit at the right middle
        // cell, with a block between.
        Load(3);
        Cell entry = At(0, 0, 1), exit = At(2, 0, 1);
        // The entry at x 0 gets code 1 and faces 180 degrees; the exit at x 2 gets code 4 and
        // faces 0.
        Assert.Equal((1, 180), (entry.hardCode, Scenes.Yaw(entry.myStart.transform)));
        Assert.Equal((4, 0), (exit.hardCode, Scenes.Yaw(exit.myEnd.transform)));
        Assert.Same(circuit.straights[1], entry.myStart.GetComponent<MeshRenderer>().sharedMaterials[0]);
        // The colour goes to slot 0 of the entry's renderer and to slot 4 of the exit's five-slot
        // renderer.
        Assert.Same(circuit.straights[1], exit.myEnd.GetComponent<MeshRenderer>().sharedMaterials[4]);
        // A second toggle removes each object and clears the code back to 0.
        entry.toggleEntry();
        exit.toggleExit();
        Assert.False(entry.myStart || exit.myEnd);
        Assert.Equal((0, 0), (entry.hardCode, exit.hardCode));
    }

    [Fact]
    public void OnACornerTheLaterSideCheckWins()
    {
        Load(2);
        // Each corner cell of layout 0 borders the outside on two sides. At (0, 0) the x side
        // alone would give code 1, as for the entry above, but code 2 is expected, so the z side,
        // checked later, replaces it.
        foreach (var (x, z, hardCode, yaw) in new[] { (0, 0, 2, 90), (2, 0, 4, 0), (0, 2, 8, 270) }) {
            At(x, 0, z).toggleEntry();
            Assert.Equal((hardCode, yaw), (At(x, 0, z).hardCode, Scenes.Yaw(At(x, 0, z).myStart.transform)));
        }
    }

    [Fact]
    public void ABlockedCellRefusesWallClicksAndGetsAHeight()
    {
        Load(3);
        var blocked = At(1, 0, 1);
        Assert.InRange(blocked.block.transform.localScale.y, 4f, 16f);
        Click(blocked.left);
        Assert.False(blocked.left.open);
        blocked.toggleBlock();
        Assert.False(blocked.block);
        Click(blocked.left);
        Assert.True(blocked.left.open);
    }

    [Fact]
    public void ClicksAreRefusedBesideABlockOrWithoutARouteOrABlockBelow()
    {
        Load(3);
        // In layout 1 these are the walls on both sides of the blocked cell (1, 0, 1); neither
        // opens.
        Click(At(1, 0, 1).left, At(2, 0, 1).left);
        Assert.False(At(1, 0, 1).left.open || At(2, 0, 1).left.open);
        Load(4);
        // (1, 1, 1) on the top layer is on no route, so linking it down is refused.
        Engine.Click(At(1, 1, 1).gameObject);
        At(0, 0, 1).toggleBlock();
        // (0, 1, 1) holds the entry and so is on a route, but the block put in the cell below it
        // stops the link.
        Engine.Click(At(0, 1, 1).gameObject);
        Assert.False(At(1, 1, 1).open || At(0, 1, 1).open);
    }

    [Fact]
    public void ATransistorGetsItsHiddenInputsAndShowsItsColours()
    {
        Load(5);
        // Layout 3 puts a transistor in (1, 0, 1) with c_col 0, b_col 1 and e_col 2; its
        // neighbours above and to the left get hidden exits.
        Cell t = At(1, 0, 1), collector = At(1, 0, 0), b = At(0, 0, 1);
        Assert.True(t.transistored && t.blocked);
        Assert.Equal((8, 0, false), (collector.hardCode, collector.myEnd.color, collector.myEnd.GetComponent<MeshRenderer>().enabled));
        Assert.Equal((4, 1, false), (b.hardCode, b.myEnd.color, b.myEnd.GetComponent<MeshRenderer>().enabled));
        var slots = t.transistor.GetComponent<MeshRenderer>().sharedMaterials;
        // Slots 1, 2 and 4 show the e, c and b colours: blue, red and green.
        Assert.Equal(new[] { circuit.straights[2], circuit.straights[0], circuit.straights[1] }, new[] { slots[1], slots[2], slots[4] });
        // Changing a colour and calling updateTransistorColors recolours the matching hidden exit.
        t.transistor.c_col = 2;
        t.updateTransistorColors();
        Assert.Equal(2, collector.myEnd.color);
        // (0, 0, 0) holds the layout's entry, and the toggle leaves it without a transistor.
        At(0, 0, 0).toggleTransistor();
        Assert.False(At(0, 0, 0).transistor);
        // Toggling off removes the hidden exits along with the transistor and its block.
        t.toggleTransistor();
        Assert.False(collector.myEnd || b.myEnd || t.transistor || t.blocked);
    }

    [Fact]
    public void ClickingAWallOpensAndClosesIt()
    {
        Load(2);
        var wall = At(1, 0, 1).left;
        Click(wall);
        // An open wall hides its renderer; closing it shows the renderer again.
        Assert.True(wall.open && !wall.GetComponent<MeshRenderer>().enabled);
        Click(wall);
        Assert.True(!wall.open && wall.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void ClickingACellOnARouteLinksItWithTheCellBelow()
    {
        Load(4);
        Cell top = At(0, 1, 1), below = At(0, 0, 1);
        Engine.Click(top.gameObject);
        Frames(0.1f);
        Assert.True(top.open && Connector(top) && Connector(below));
        Engine.Click(top.gameObject);
        Frames(0.1f);
        Assert.False(top.open || Connector(top) || Connector(below));
    }

    [Fact]
    public void RoutesAreTracedIntoPiecesOfTheirColourAndSatisfyTheExit()
    {
        Load(3);
        // Layout 1's solution leads around the block: up from (0, 0, 1), right along z 0 and down
        // into the exit at (2, 0, 1), giving two curves, a straight and two curves, all green.
        Play(1);
        Assert.Equal(new[] { "green curve 180", "green curve 0", "green straight 0", "green curve 270", "green curve 90" },
            new[] { At(0, 0, 1), At(0, 0, 0), At(1, 0, 0), At(2, 0, 0), At(2, 0, 1) }.Select(Piece));
        Assert.True(At(2, 0, 1).myEnd.satisfied);
        Load(4);
        // Layout 2's solution links the entry cell (0, 1, 1) down to (0, 0, 1), scrolls to layer 0
        // and opens the walls toward the exit; the linked pair show glowing stops.
        Play(2);
        Assert.Equal(new[] { "blue stop 180 glows", "blue stop 0 glows", "blue straight 0" },
            new[] { At(0, 1, 1), At(0, 0, 1), At(1, 0, 1) }.Select(Piece));
    }

    [Fact]
    public void EachShapeCodeGivesItsPieceAndTurn()
    {
        Load(2);
        var cell = At(1, 0, 1);
        cell.marker.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
        // Bits 1, 2, 4 and 8 are the four sides: one side gives a stop, opposite sides (5, 10) a
        // straight, adjacent ones a curve. Adding 16 or 32 adds the glow, so 17 = 16 + 1 is a
        // glowing stop at 180, and 16, 32 and 48 alone hide the piece but glow.
        var pieces = new Dictionary<int, string> {
            [1] = "red stop 180", [2] = "red stop 90", [4] = "red stop 0", [8] = "red stop 270",
            [5] = "red straight 0", [10] = "red straight 90",
            [3] = "red curve 180", [6] = "red curve 90", [12] = "red curve 0", [9] = "red curve 270",
            [17] = "red stop 180 glows", [18] = "red stop 90 glows", [20] = "red stop 0 glows", [24] = "red stop 270 glows",
            [33] = "red stop 180 glows", [34] = "red stop 90 glows", [36] = "red stop 0 glows", [40] = "red stop 270 glows",
            [16] = "hidden glows", [32] = "hidden glows", [48] = "hidden glows",
        };
        foreach (var (code, piece) in pieces) {
            cell.hardCode = code;
            // For every code, next toward the red entry's route returns false, and the piece is
            // redrawn from hardCode.
            Assert.False(cell.next(At(0, 0, 1).myStart, out _));
            Assert.Equal(piece, Piece(cell));
        }
    }

    [Fact]
    public void TracingStopsAtForksOtherRoutesOtherColoursLoopsAndItsOwnExit()
    {
        Load(2);
        // These walls link (1, 0, 1) to the entry and to both (1, 0, 0) and (1, 0, 2), a fork: the
        // trace marks (1, 0, 1) and stops there.
        Click(At(1, 0, 1).left, At(1, 0, 1).up, At(1, 0, 2).up);
        Frames(0.1f);
        Assert.True(At(1, 0, 1).marker.active);
        Assert.Null(At(1, 0, 1).nextb);
        Assert.False(At(1, 0, 0).marker.active || At(1, 0, 2).marker.active);

        Load(2);
        // A second entry at (1, 0, 0) runs its own route, so each cell keeps the start of its own
        // route and the trace does not pass between them.
        At(1, 0, 0).toggleEntry();
        Click(At(1, 0, 1).left, At(1, 0, 1).up);
        Frames(0.1f);
        Assert.Same(At(0, 0, 1).myStart, At(1, 0, 1).marker.color);
        Assert.Same(At(1, 0, 0).myStart, At(1, 0, 0).marker.color);
        Assert.Null(At(1, 0, 0).nextb);

        Load(2);
        // With the level solved, the wall below the exit is opened too; the route still ends at
        // the exit and (2, 0, 2) stays off it.
        Play(0);
        Click(At(2, 0, 1).down);
        Frames(0.1f);
        Assert.True(At(2, 0, 1).myEnd.satisfied);
        Assert.False(At(2, 0, 2).marker.active);

        Load(2);
        // The red route now meets a green exit: the exit stays unsatisfied and the route ends in a
        // red stop at 180.
        At(2, 0, 1).myEnd.color = 1;
        Play(0);
        Assert.False(At(2, 0, 1).myEnd.satisfied);
        Assert.Equal("red stop 180", Piece(At(2, 0, 1)));

        Load(2);
        var start = At(0, 0, 1).myStart;
        Click(At(1, 0, 1).up, At(1, 0, 2).up);
        // Both cells that (1, 0, 1) opens onto are marked as already on the entry's route, a loop,
        // so next finds nowhere to go; the second check puts one on another entry's route and
        // clears the other.
        foreach (var onRoute in new[] { At(1, 0, 0), At(1, 0, 2) }) {
            onRoute.marker.active = true;
            onRoute.marker.color = start;
        }
        Assert.False(At(1, 0, 1).next(start, out var next));
        Assert.Null(next);
        At(1, 0, 0).toggleEntry();
        At(1, 0, 0).marker.color = At(1, 0, 0).myStart;
        At(1, 0, 2).marker.active = false;
        Assert.False(At(1, 0, 1).next(start, out next));
        Assert.Null(next);
    }

    [Fact]
    public void BothInputsFedSwitchTheTransistorOnAndCuttingOneSwitchesItOff()
    {
        Load(5);
        Play(3);
        // Layout 3's clicks feed the red collector input from (0, 0, 0) and the green base input
        // from (0, 0, 2), and open (1, 0, 2) to the exit at (1, 0, 3); the transistor then makes a
        // hidden blue entry at (1, 0, 2).
        var output = At(1, 0, 2).myStart;
        Assert.True(output && output.color == 2 && !output.GetComponent<MeshRenderer>().enabled);
        Assert.True(At(1, 0, 3).myEnd.satisfied);
        // Giving the first click again closes that wall, cutting one input.
        Scenes.Input(circuit, Scenes.Solutions[3][0]);
        Frames(0.1f);
        Assert.False(At(1, 0, 2).myStart);
        Load(5);
        Play(3);
        At(1, 0, 1).toggleTransistor();
        Frames(0.1f);
        Assert.False(At(1, 0, 2).myStart || At(1, 0, 3).myEnd.satisfied);
    }

    [Fact]
    public void TheTransistorMakesNoOutputWhereARouteRunsAlready()
    {
        Load(5);
        // A red entry at (2, 0, 2), opened toward (1, 0, 2), runs a route through the output cell
        // before both inputs are fed.
        At(2, 0, 2).toggleEntry();
        Click(At(2, 0, 2).left);
        Play(3, 2);
        Assert.True(At(1, 0, 0).myEnd.satisfied && At(0, 0, 1).myEnd.satisfied && At(1, 0, 2).marker.active);
        Assert.False(At(1, 0, 2).myStart);
    }

    [Fact]
    public void ASolvedLevelLoadsTheNextOneASecondLaterAndTheLastOneTheMenu()
    {
        var before = Console.Error;
        // Build index 2 leads to 3, and 9, the last level, leads back to the menu at 0; (level -
        // 2) % 4 picks the layout, 3 for build index 9.
        foreach (var (level, next) in new[] { (2, 3), (9, 0) }) {
            var errors = new StringWriter();
            Load(level);
            Console.SetError(errors);
            try {
                Play((level - 2) % 4);
                // Solving sets firstTime again, so the next level shows its title.
                Assert.True(Fade.firstTime);
                Frames(0.5f);
                Assert.Equal(level, SceneManager.GetActiveScene().buildIndex);
                Frames(1);
            } finally {
                Console.SetError(before);
            }
            Assert.Equal(next, SceneManager.GetActiveScene().buildIndex);
            // Nothing may reach the error stream while playing, such as a scene that couldn't be
            // loaded.
            Assert.Equal("", errors.ToString());
        }
    }

    [Fact]
    public void ScrollingChangesTheViewedLayerAndLiftsTheLayersAbove()
    {
        Load(4);
        var cell = At(0, 1, 1);
        float y = cell.transform.position.y;
        // A wheel step up views layer 0 and lifts the cells of layer 1 by 10 in y.
        Scroll("Mouse ScrollWheel", 0.1f);
        Assert.Equal((0, y + 10), (circuit.level, cell.transform.position.y));
        Frames(0.1f);
        // About 0.1 s after the wheel a Vertical input is ignored, but 0.2 s later one is taken,
        // so the test expects a pause between layer changes; -1 goes to layer 1 and the cell
        // returns to its height.
        Scroll("Vertical", -1);
        Assert.Equal(0, circuit.level);
        Frames(0.2f);
        Scroll("Vertical", -1);
        Assert.Equal((1, y), (circuit.level, cell.transform.position.y));
    }

    [Fact]
    public void TheViewedLayerStaysWithinTheLayers()
    {
        Load(4);
        // A wheel step down views layer 1; Vertical 1 then goes to 0, and a second Vertical 1
        // stays at 0, the bottom.
        Scroll("Mouse ScrollWheel", -0.1f);
        Assert.Equal(1, circuit.level);
        Frames(0.3f);
        Scroll("Vertical", 1);
        Frames(0.3f);
        Scroll("Vertical", 1);
        Assert.Equal(0, circuit.level);
    }

    [Fact]
    public void AfterASolvedLevelTheNextShowsItsTitleFadesItAndStartsTheCharacter()
    {
        // Level One's fade waits 1 s and fades over 1 s, so 1.5 s after the load the title is
        // about half faded.
        Load(3, title: true);
        var title = GameObject.FindGameObjectWithTag("LevelTitle");
        Assert.Equal("Level One", title.GetComponentInChildren<Text>().text);
        Assert.Null(Character());
        Frames(1.5f);
        Assert.InRange(title.GetComponent<Image>().color.a, 0.2f, 0.8f);
        Frames(1);
        // After 2.5 s the title is gone, firstTime is cleared and the character shows layout 1's
        // hint about blocks.
        Assert.False(title || Fade.firstTime);
        Assert.Contains("block", Character().text);
    }

    [Fact]
    public void JumpRestartsTheLevelWithoutTheTitle()
    {
        Load(3, title: true);
        Frames(2.5f);
        var before = circuit;
        // The button lasts one frame: the first step requests the reload, which happens at its
        // end, and the second starts the new scene.
        Engine.buttons.Add("Jump");
        Engine.Step();
        Engine.Step();
        Assert.False(before);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(GameObject.FindGameObjectWithTag("LevelTitle"));
        Engine.anyKey = true;
        // A key pressed in the restarted level makes the game write nothing.
        Assert.Equal("", Output(() => Engine.Step()));
    }

    [Fact]
    public void TheCharacterTalksUntilAKeyThenTheMusicStarts()
    {
        Load(0);
        string talk = Output(() => {
            // 70 s of game time in 0.5 s steps gives the character's talk sounds time to play many
            // times.
            Load(2);
            Frames(70, 0.5f);
        });
        Assert.Contains("current", Character().text);
        var plays = Regex.Matches(talk, "plays (.*)").Select(m => m.Groups[1].Value).ToList();
        Assert.True(plays.Count >= 3);
        // Talk clips are expected to start somewhere other than the first clip and never to repeat
        // one right after another.
        Assert.NotEqual("talk 0", plays[0]);
        Assert.All(plays.Zip(plays.Skip(1)), p => Assert.NotEqual(p.First, p.Second));
        Assert.DoesNotContain("music", talk);
        Engine.anyKey = true;
        Assert.Contains("plays music", Output(() => Frames(0.1f)));
        Assert.Null(Character());
        Load(3);
        Assert.Null(Character());
        // The intro's character is given no hint, so its text is null.
        Load(1);
        Assert.Null(Character().text);
    }

    [Fact]
    public void MusicPlaysOneClipAtATimeOnceNothingHoldsIt()
    {
        // Music clips last 3 s and 4 s; while stopMusicBefore is set, none plays.
        Load(3);
        Assert.DoesNotContain("music", Output(() => Frames(1)));
        circuit.GetComponent<Audio>().stopMusicBefore = false;
        // Once released, one clip starts within 2.9 s and the next only after it ends, within the
        // following 1.3 s.
        Assert.Single(Regex.Matches(Output(() => Frames(2.9f)), "plays music"));
        Assert.Single(Regex.Matches(Output(() => Frames(1.3f)), "plays music"));
    }

    [Fact]
    public void TheMenuPlaysAndQuitsAndTheIntroGoesOnWithAnyKey()
    {
        // The menu's Play loads the intro, and any key there goes on to the first level at build
        // index 2.
        Load(0);
        Scenes.menu.PlayGame();
        Engine.Step();
        Assert.Equal("intro", SceneManager.GetActiveScene().name);
        Engine.anyKey = true;
        Engine.Step();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Load(0);
        Scenes.menu.Quit();
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheMaterialFactoryCachesOneMaterialPerShaderUntilDisposed()
    {
        // The stub's Shader.Find finds only shaders already made, so the factory can't get Grain
        // until its shader exists.
        new Shader("Hidden/Post FX/Bloom");
        var factory = new MaterialFactory();
        var bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Equal(("PostFX - Bloom", HideFlags.DontSave), (bloom.name, bloom.hideFlags));
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Grain"));
        new Shader("Hidden/Post FX/Grain");
        Assert.Equal("PostFX - Grain", factory.Get("Hidden/Post FX/Grain").name);
        factory.Dispose();
        // Dispose destroys through Object.Destroy, which takes effect only at the end of a frame.
        Engine.Step();
        Assert.False(bloom);
        Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
    }
}
