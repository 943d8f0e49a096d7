/*
 * Tests scene-level behaviour: the loading bar filling up, spawn strips sitting just off screen,
 * sound lookup by name with its logged error, and a test component on a square. The tests drive
 * the SceneTest engine helpers and read printed lines from Output.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : SceneTest
{
    [Fact]
    public void LoadingScreenClimbsTo100AndOpensTheGame()
    {
        Engine.LoadScene(0);
        List<float> bar = new List<float>();
        // Samples the bar once per step until the game scene's manager exists, giving up after 10
        // seconds.
        StepUntil(() => { bar.Add(Scenes.LoadingBar.value); return Scenes.GameManager != null; }, 10);
        Engine.Step();
        // Matching its sorted copy means the bar never went backwards.
        Assert.Equal(bar, bar.OrderBy(v => v));
        // At least one sample falls between 0.3 and 0.7, so the bar fills gradually rather than
        // jumping straight to full.
        Assert.Contains(bar, v => v > 0.3f && v < 0.7f);
        Assert.True(bar[^1] >= 1);
        Assert.Contains("Highest Record", Scenes.HighestScore.text);
    }

    [Fact]
    public void SpawnStripsSitJustOutsideTheView()
    {
        Engine.LoadScene(1);
        Engine.Step();
        float halfHeight = Camera.main.orthographicSize;
        float halfWidth = halfHeight * Camera.main.aspect;
        Transform top = GameObject.Find("SpawnPoint_Top").transform;
        Transform bottom = GameObject.Find("SpawnPoint_Bottom").transform;
        Transform left = GameObject.Find("SpawnPoint_Left").transform;
        Transform right = GameObject.Find("SpawnPoint_Right").transform;

        // Each strip sits 2 units past its view edge. With an orthographicSize of 5, the top strip
        // is at y = 7 and is 10 long.
        Assert.Equal(halfHeight + 2, top.position.y, 3);
        Assert.Equal(-halfHeight - 2, bottom.position.y, 3);
        Assert.Equal(-halfWidth - 2, left.position.x, 3);
        Assert.Equal(halfWidth + 2, right.position.x, 3);
        Assert.Equal(2 * halfHeight, top.localScale.x, 3);
        Assert.Equal(2 * halfHeight, left.localScale.y, 3);
    }

    [Fact]
    public void SoundsPlayByNameAndAnUnknownNameIsLogged()
    {
        Engine.LoadScene(1);
        SoundManager sounds = Object.FindObjectOfType<SoundManager>();
        // The SoundManager knows Rotation but not Thunder. An obstacle's SoundPlayer knows
        // SquareDestroy but not Rotation, so each source resolves names from its own list.
        sounds.Play("Rotation");
        sounds.Play("Thunder");
        NewObstacle().GetComponent<SoundPlayer>().PlaySound("SquareDestroy");
        NewObstacle().GetComponent<SoundPlayer>().PlaySound("Rotation");

        Assert.Equal(new[] { "sound: Rotation", "error: sound with name Thunder not found", "sound: SquareDestroy", "error: sound with name Rotation not found" },
            Output.ToString().Split('\n').Where(l => l.StartsWith("sound") || l.StartsWith("error: sound")).Select(l => l.Trim()));
    }

    [Fact]
    public void SquareTestHalvesItsScaleAndKeyGPlaysDissolve()
    {
        GameObject square = new GameObject("Square");
        square.transform.localScale = new Vector3(2, 4, 1);
        square.AddComponent<Animation>();
        square.AddComponent<Sqaure_Test_1>();
        // Half a second lets the component halve the square's scale from (2,4) to (1,2). Only x
        // and y are compared.
        Engine.Run(0.5f);
        Assert.Equal(new Vector2(1, 2), (Vector2)square.transform.localScale);

        Play();
        // Holding G for one step prints "G" and switches the piece's Animator to Dissolve.
        Input.Held.Add(KeyCode.G);
        Engine.Step();
        Assert.Contains("G", Output.ToString().Split('\n').Select(l => l.Trim()));
        Assert.Equal("Dissolve", Scenes.Piece.GetComponent<Animator>().State);
    }
}
