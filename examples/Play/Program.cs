// The start: does the host's part that Unity plays for the game, on the engine stand-in in stubs/.
// It loads the loading screen, runs the frame loop, taps Play once the menu is up, holds the
// joystick in the given direction and prints what a player would see each second.
//   dotnet run --project examples/Play -- [up|down|left|right|none] [seconds]
using System;
using System.Globalization;
using System.Linq;
using PublicVariables;
using UnityEngine;
using UnityEngine.EventSystems;

string direction = args.Length > 0 ? args[0] : "left";
float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 40;
Vector2 tilt = direction switch
{
    "up" => Vector2.up,
    "down" => Vector2.down,
    "left" => Vector2.left,
    "right" => Vector2.right,
    _ => Vector2.zero
};

UnityEngine.Random.InitState(1);
Scenes.Register();
Engine.LoadScene(0);
float menuSince = -1;
for (int frame = 1; frame <= Math.Round(seconds / Time.fixedDeltaTime); frame++)
{
    Engine.Step();
    if (Scenes.GameManager != null && menuSince < 0)
    {
        menuSince = Time.time;
    }
    else if (menuSince >= 0 && Time.time >= menuSince + 1 && !Scenes.Piece.activeSelf)
    {
        Console.WriteLine("> tap Play, hold the joystick " + direction);
        Scenes.GameManager.Play();
        Vector2 touch = new Vector2(300, 300);
        Scenes.Joystick.OnPointerDown(new PointerEventData { position = touch });
        Scenes.Joystick.OnDrag(new PointerEventData { position = touch + tilt * 100 });
    }
    if (frame % 50 == 0)
    {
        Console.WriteLine(Status());
    }
}

static string Status()
{
    string time = string.Format("[{0,3:0}s]", Time.time);
    if (Scenes.GameManager == null)
    {
        return string.Format("{0} loading {1,-10} bar {2:0.00}", time, Scenes.LoadingText.text, Scenes.LoadingBar.value);
    }
    string piece = Scenes.Piece.activeSelf ? ((Vector2)Scenes.Piece.transform.position).ToString() : "-";
    string[] bonuses = new[] { "Immunity", "SlowMotion", "Minimizer" }
        .Where((name, i) => new[] { BonusStates.OnImmunity, BonusStates.OnSlowMotion, BonusStates.OnMinimizer }[i]).ToArray();
    string end = Scenes.EndCanvas.Triggers.Contains("Show") ? "  [end screen]" : "";
    return string.Format("{0} {1,-8} level {2}  obstacles {3,3}  piece {4,-14}  bonuses {5,-10}  {6}{7}", time, GameState.PlayState,
        GameState.Level, ObstaclesClass.Obstacles.Count, piece, bonuses.Length > 0 ? string.Join(",", bonuses) : "-", Scenes.HighestScore.text, end);
}
