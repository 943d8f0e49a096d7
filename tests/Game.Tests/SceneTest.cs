/*
 * Sets up every test on a cleared engine, with all static game state put back to its starting
 * values. Console output is redirected into Output so tests can assert on printed lines, and
 * Dispose restores the original writer. Parallel runs are turned off because this state is static
 * and Console is global. The helpers load the game scene, step time until a condition holds, or
 * wait for a new obstacle.
 */
using System;
using System.IO;
using PublicVariables;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, fresh shared state and its own save folder, and reads
/// what the game printed.
/// </summary>
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// Collects everything the game writes to Console during one test.
    /// </summary>
    protected readonly StringWriter Output = new StringWriter();
    /// <summary>
    /// The writer that was active before the test, kept so Dispose can put it back.
    /// </summary>
    readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        Engine.Clear();
        Scenes.Register();
        // A new temp folder per test keeps saved records from leaking between tests.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // A fixed seed makes random spawns repeat from run to run.
        UnityEngine.Random.InitState(1);
        GameState.PlayState = PlayState.Begin;
        GameState.NewRecord = false;
        BonusStates.OnImmunity = BonusStates.OnMinimizer = BonusStates.OnSlowMotion = false;
        BonusStates.SlowMotion = 1;
        ObstaclesClass.ObstaclesScaleMultiplier = 1;
        PublicVariablesManager.ResetPublicVariables();
        JoystickPad.JoystickDest = Vector2.zero;
        Input.Held.Clear();
        Console.SetOut(Output);
    }

    public void Dispose() { Console.SetOut(console); }

    protected static void Play()
    {
        // Scene index 1 is the game scene. A step after loading and another after Play let each
        // take effect before the test acts.
        Engine.LoadScene(1);
        Engine.Step();
        Scenes.GameManager.Play();
        Engine.Step();
    }

    /// <summary>
    /// The condition is checked before every step, so one that is already true steps nothing. The
    /// cap is seconds / fixedDeltaTime steps; with a 0.02 tick, 30 seconds allows 1500 steps before
    /// the assertion fails.
    /// </summary>
    protected static void StepUntil(Func<bool> done, float seconds = 30)
    {
        for (int i = 0; !done(); i++)
        {
            Assert.True(i < seconds / Time.fixedDeltaTime, "timed out");
            Engine.Step();
        }
    }

    protected static GameObject NewObstacle()
    {
        // Expects new obstacles to be appended, so the first one added after the call sits at
        // index count.
        int count = ObstaclesClass.Obstacles.Count;
        StepUntil(() => ObstaclesClass.Obstacles.Count > count);
        return ObstaclesClass.Obstacles[count];
    }
}
