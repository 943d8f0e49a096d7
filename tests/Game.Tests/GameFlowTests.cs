/*
 * Drives scene 1 through whole runs to check the game's flow. It covers obstacles spawning and
 * falling, levels rising and being saved as the record, and the end screen after the last wave or
 * a hit. It also covers eliminations, the rotation and resize waves, restarting and resetting the
 * record, advancing the engine by single steps, fixed durations or until a condition holds.
 */
using PublicVariables;
using UnityEngine;
using Xunit;

public class GameFlowTests : SceneTest
{
    [Fact]
    public void RunSpawnsFromTheWavesEdgeRaisesTheLevelAndEndsAfterTheLastWave()
    {
        Play();
        // The piece is parked far from the obstacles, so no hit ends the run.
        Scenes.Piece.transform.position = new Vector3(100, 100, 0);
        Assert.Equal(1, GameState.Level);

        GameObject obstacle = NewObstacle();
        Assert.Equal(7, obstacle.transform.position.y, 3);
        Engine.Step();
        // One 0.02 s step at 2 units per second lowers it by 0.04, to 6.96.
        Assert.Equal(7 - 2 * Time.deltaTime, obstacle.transform.position.y, 3);

        StepUntil(() => GameState.Level == 2);
        // Reaching level 2 counts as a new record and is saved at once, and level 2's obstacles
        // travel upward.
        Assert.True(GameState.NewRecord);
        Assert.Equal(2, DataSaver.LoadPlayerData().Level);
        Assert.Equal(Vector2.up, (Vector2)NewObstacle().GetComponent<Obstacle>().TravelDirection);

        StepUntil(() => GameState.PlayState == PlayState.Gameover);
        // The run ends after the last wave, with level 3 saved and the end canvas told to show.
        Assert.Equal(3, DataSaver.LoadPlayerData().Level);
        Assert.Contains("Show", Scenes.EndCanvas.Triggers);
    }

    [Fact]
    public void MenuBeginsAtTheSavedLevelsWave()
    {
        DataSaver.SavePlayerData(new PlayerData(2));
        Engine.LoadScene(1);
        GameObject obstacle = NewObstacle();

        Assert.Equal("Highest Record 2", Scenes.HighestScore.text);
        // The saved level 2 already sets the menu's wave, so obstacles travel upward before Play
        // while the piece stays hidden.
        Assert.Equal(Vector2.up, obstacle.GetComponent<Obstacle>().TravelDirection);
        Assert.False(Scenes.Piece.activeSelf);
    }

    [Fact]
    public void HitTurnsThePieceIntoAnObstacleAndShowsTheEndScreen()
    {
        Play();
        GameObject obstacle = NewObstacle();
        obstacle.transform.position = Scenes.Piece.transform.position;
        Engine.Step();

        Assert.Equal(PlayState.Gameover, GameState.PlayState);
        Assert.Equal(LayerMask.NameToLayer("Obstacle"), Scenes.Piece.layer);
        Assert.Equal(2, Scenes.Piece.GetComponent<Obstacle>().TravelSpeed);
        Assert.Contains(Scenes.Piece, ObstaclesClass.Obstacles);
        // The hit turns the piece into a travelling obstacle at once, but the end screen shows
        // only within the following second.
        Assert.DoesNotContain("Show", Scenes.EndCanvas.Triggers);
        Engine.Run(1);
        Assert.Contains("Show", Scenes.EndCanvas.Triggers);
    }

    [Fact]
    public void ImmuneOrGoodHitsEliminateTheObstacleAndTheRunGoesOn()
    {
        Play();
        Scenes.Piece.GetComponent<Piece>().IsImmu = true;
        GameObject obstacle = NewObstacle();
        obstacle.transform.position = Scenes.Piece.transform.position;
        Engine.Step();
        // An immune hit drops the obstacle from the list and plays its Eliminate animation and the
        // destroy sound.
        Assert.DoesNotContain(obstacle, ObstaclesClass.Obstacles);
        Assert.Contains("Eliminate", obstacle.GetComponent<Animator>().Triggers);
        Assert.Contains("sound: SquareDestroy", Output.ToString());

        Scenes.Piece.GetComponent<Piece>().IsImmu = false;
        GameObject good = NewObstacle();
        good.layer = LayerMask.NameToLayer("GoodObstacle");
        good.transform.position = Scenes.Piece.transform.position;
        Engine.Step();
        Assert.Contains("Eliminate", good.GetComponent<Animator>().Triggers);
        // A good obstacle is eliminated too but stays in the list, and the run continues.
        Assert.Contains(good, ObstaclesClass.Obstacles);
        Assert.Equal(PlayState.Play, GameState.PlayState);
    }

    [Fact]
    public void RotatingWavesTurnCameraAndPieceAndIdleBringsThemUpright()
    {
        Play();
        Scenes.Piece.transform.position = new Vector3(100, 100, 0);
        Transform camera = Camera.main.transform;
        StepUntil(() => Scenes.Piece.transform.eulerAngles.z != 0);
        Assert.True(Scenes.Piece.GetComponent<Piece>().IsRotating);
        Assert.Contains("sound: Rotation", Output.ToString());
        // The piece turns first, with the rotation sound, and the camera follows.
        StepUntil(() => camera.eulerAngles.z != 0);

        StepUntil(() => GameState.Level == 3);
        // From level 3 on, both come back upright and the camera stops rotating.
        StepUntil(() => camera.eulerAngles.z == 0 && Scenes.Piece.transform.eulerAngles.z == 0, 15);
        Engine.Run(1);
        Assert.Equal(0, camera.eulerAngles.z);
        Assert.False(camera.GetComponent<CameraRotation>().IsRotating);

        // Left tilted the way its last, counter-clockwise, spin went, the piece turns straight back.
        Scenes.Piece.transform.rotation = Quaternion.Euler(0, 0, 10);
        Engine.Run(0.2f);
        Assert.Equal(0, Scenes.Piece.transform.eulerAngles.z);
    }

    [Fact]
    public void ResizeWaveEasesThePieceToItsNewScale()
    {
        Play();
        Scenes.Piece.transform.position = new Vector3(100, 100, 0);
        StepUntil(() => Output.ToString().Contains("sound: Maximize"));
        Engine.Run(0.2f);
        // Lying inside this range after 0.2 s shows the scale changes gradually, and by 0.4 s it
        // has settled at 0.3.
        Assert.InRange(Scenes.Piece.transform.localScale.x, 0.31f, 0.49f);
        Engine.Run(0.2f);
        Assert.Equal(0.3f, Scenes.Piece.transform.localScale.y, 3);
    }

    [Fact]
    public void RestartGivesAFreshMenuWherePlayWorksAgain()
    {
        Play();
        GameManager first = Scenes.GameManager;
        NewObstacle().transform.position = Scenes.Piece.transform.position;
        Engine.Run(1);
        BonusStates.SlowMotion = 0.5f;

        first.Restart();
        // The reload happens on the next step, giving a new GameManager in the Begin state,
        // SlowMotion back at 1 and no leftover piece obstacle.
        Engine.Step();
        Assert.NotSame(first, Scenes.GameManager);
        Assert.Equal(PlayState.Begin, GameState.PlayState);
        Assert.Equal(1, BonusStates.SlowMotion);
        Assert.DoesNotContain(ObstaclesClass.Obstacles, o => o.name == "obstalce-piece");

        Engine.Step();
        Scenes.GameManager.Play();
        Engine.Step();
        Assert.True(Scenes.Piece.activeSelf);
        Assert.Equal(PlayState.Play, GameState.PlayState);
    }

    [Fact]
    public void RecordSurvivesALoadAndResetsToOneOrTheGivenLevel()
    {
        Engine.LoadScene(1);
        Engine.Step();
        // With nothing saved, the record is level 1.
        Assert.Equal(1, Scenes.GameManager.LoadData().Level);
        DataSaver.SavePlayerData(new PlayerData(3));
        Engine.LoadScene(1);
        Engine.Step();
        Assert.Equal("Highest Record 3", Scenes.HighestScore.text);

        // Reset saves level 1 and refreshes the shown record immediately.
        Object.FindObjectOfType<ResetScore>().Reset();
        Assert.Equal(1, DataSaver.LoadPlayerData().Level);
        Assert.Equal("Highest Record 1", Scenes.HighestScore.text);

        Engine.LoadScene(1);
        // Setting the manager's ResetRecord field to 5 before the first step makes the loaded
        // record 5 instead of the saved 1.
        Engine.SetField(Object.FindObjectOfType<PublicVariablesManager>(), "ResetRecord", 5);
        Engine.Step();
        Assert.Equal(5, Scenes.GameManager.LoadData().Level);
    }
}
