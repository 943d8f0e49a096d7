/*
 * Runs the obstacle game as a list of timed waves, each a serializable set of options for shape,
 * size, speed, rotation and travel direction, and for how the player piece and camera behave.
 * Update counts down two clocks scaled by the slow-motion factor. StopWatch ends the current wave
 * and moves to the next through ChangeWave, and Interval fires Spawn, which builds one obstacle
 * from random picks among the wave's options. ChangeWave also picks the spawn side, turns
 * obstacles already in flight to the new direction and reconfigures the piece and camera. A
 * separate bonus timer spawns pickups carrying an ability that is not active. Start resumes at the
 * wave matching the saved level, and Reset restarts play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WaveManager : MonoBehaviour
{
    /// <summary>
    /// Spawn samples each list field below once per spawn, so each list must hold at least one
    /// entry; picking from an empty list throws.
    /// </summary>
    [Serializable]
    public class Wave
    {
        public string name;
        /// <summary>
        /// Divides the spawn strip's length to set the spread; e.g. a strip 10 long with 2 gives
        /// offsets between -5 and 5 about the axis origin.
        /// </summary>
        public float SpawnApture = 2;

        public List<ObstacleShapeTag> ObstacleShapeTag;
        public Vector2 rectangleAxes;
        public Vector2 squareAxes;

        public List<ObstacleScaleTag> ObstacleScaleTag;
        public float bigScale;

        public List<ObstacleSpeedTag> ObstacleSpeedTag;
        public float slowSpeed;
        public float fastSpeed;

        public List<ObstacleRotationTag> ObstacleRotationTag;
        public float rotationSpeed;

        /// <summary>
        /// Sampled only for obstacles whose rotation tag is Idle; Horizontal gives 90 degrees,
        /// Diagonal 45 and Vertical 0.
        /// </summary>
        public List<ObstacleAngleTag> ObstacleAngleTag;

        /// <summary>
        /// One direction for the whole wave: it picks the spawn side and is also applied to
        /// obstacles already on screen.
        /// </summary>
        public ObstacleDirectionTag ObstacleDirectionTag;


        /// <summary>
        /// Resize animates the piece to PieceNewScale when the wave starts; None leaves its size as
        /// it is.
        /// </summary>
        public PieceScaleTag PieceScaleTag;
        public Vector2 PieceNewScale;


        public PieceRotationTag PieceRotationTag;
        public float Piece_RotationSpeed;

        /// <summary>
        /// Idle stops camera rotation but still stores the speed; None leaves the camera as it was.
        /// </summary>
        public CameraRotationTag CameraRotationTag;
        public float cameraRotationSpeed;

        /// <summary>
        /// Seconds between spawns and the wave's length in seconds, both counted at the slow-motion
        /// rate.
        /// </summary>
        public float Interval;
        public float DeadTime;

        /// <summary>
        /// Entering a wave with this set advances the game level, except in the Begin state;
        /// FindLastWave counts these flags to find where to resume.
        /// </summary>
        public bool NextLevel;
    }

    public enum CameraRotationTag
    {
        Idle,
        Rotation_ClockWise,
        Rotation_CounterClockWise,
        None
    }

    public enum ObstacleAngleTag
    {
        Angle_Vertical,
        Angle_Horizontal,
        Angle_Diagonal

    }

    public enum ObstacleDirectionTag
    {
        ToUp,
        ToDown,
        ToRight,
        ToLeft
    }

    public enum ObstacleRotationTag
    {
        Idle,
        Rotation_ClockWise,
        Rotation_CounterClockWise,
    }

    public enum ObstacleScaleTag
    {
        Small,
        Big
    }

    public enum ObstacleShapeTag
    {
        Square,
        Rectangle
    }

    public static int EnumLength(Type _enum)
    {
        return Enum.GetNames(_enum).Length;
    }

    public enum ObstacleSpeedTag
    {
        Fast,
        Slow
    }

    public enum PieceRotationTag
    {
        Idle,
        Rotation_ClockWise,
        Rotation_CounterClockWise,
        None
    }

    public enum PieceScaleTag
    {
        Resize,
        None
    }

    [SerializeField] private GameManager GameManager;

    [SerializeField] private GameObject BonusPrefab;
    /// <summary>
    /// Spawns one bonus pickup from a random side with a fixed spread of 2, then gives it an
    /// ability that is not already active. The ability list is empty when all three are active, so
    /// Update calls this only when at least one is free.
    /// </summary>
    private void BonusSpawn()
    {
        Array obstacleEnumArray = Enum.GetValues(typeof(ObstacleDirectionTag));
        // Enum.GetValues returns all four directions, so each side has an equal chance.
        ObstacleDirectionTag RandomObstacleDirection = (ObstacleDirectionTag)obstacleEnumArray.GetValue(UnityEngine.Random.Range(0, obstacleEnumArray.Length));

        Vector2 RandomTravelDirection = Vector2.zero;
        Transform spawnPoint = null;
        float randomSpawnApture = 2;

        switch (RandomObstacleDirection)
        {
            case ObstacleDirectionTag.ToUp:
                RandomTravelDirection = Vector2.up;
                spawnPoint = SpawnPoint_Bottom.transform;
                break;
            case ObstacleDirectionTag.ToDown:
                RandomTravelDirection = Vector2.down;
                spawnPoint = SpawnPoint_Top.transform;
                break;
            case ObstacleDirectionTag.ToLeft:
                // ToLeft enters from the left strip and travels right, and ToRight does the
                // reverse, matching ChangeWave.
                RandomTravelDirection = Vector2.right;
                spawnPoint = SpawnPoint_Left.transform;
                break;
            case ObstacleDirectionTag.ToRight:
                RandomTravelDirection = Vector2.left;
                spawnPoint = SpawnPoint_Right.transform;
                break;
            default:
                break;
        }

        Vector2 spawnPosition = GenerateSpawnPosition(RandomObstacleDirection, spawnPoint.gameObject, randomSpawnApture);

        var Bonus = Instantiate(BonusPrefab, spawnPosition, Quaternion.identity);
        Bonus.GetComponent<Bonus>().TravelDirection = RandomTravelDirection;

        List<PublicVariables.BonusAbility> _abilities = new List<PublicVariables.BonusAbility> { };

        if (!PublicVariables.BonusStates.OnImmunity)
        {
            _abilities.Add(PublicVariables.BonusAbility.Immunity);
        }
        if (!PublicVariables.BonusStates.OnMinimizer)
        {
            _abilities.Add(PublicVariables.BonusAbility.Minimizer);
        }
        if (!PublicVariables.BonusStates.OnSlowMotion)
        {
            _abilities.Add(PublicVariables.BonusAbility.SlowMotion);
        }

        Bonus.GetComponent<Bonus>().bonusAbility = _abilities[UnityEngine.Random.Range(0, _abilities.Count)];
    }

    /// <summary>
    /// Picks a uniformly random value of T from all its declared values; the argument only fixes T.
    /// </summary>
    public T RandomEnum<T>(T obj)
    {
        List<T> values = Enum.GetValues(typeof(T)).Cast<T>().ToList();

        System.Random r = new System.Random();
        return values[r.Next(0, values.Count)];
    }

    /// <summary>
    /// Scatters along the strip's long axis and takes the strip's own coordinate on the other axis;
    /// the final return is not reached with the four defined tags.
    /// </summary>
    private Vector2 GenerateSpawnPosition(ObstacleDirectionTag _odt, GameObject _spawnPoint, float SpawnApture)
    {
        if (_odt == ObstacleDirectionTag.ToUp || _odt == ObstacleDirectionTag.ToDown)
        {
            return new Vector2(UnityEngine.Random.Range(0.0f, _spawnPoint.transform.localScale.x / SpawnApture) * RandomNegative(), _spawnPoint.transform.position.y);
        }
        else if (_odt == ObstacleDirectionTag.ToLeft || _odt == ObstacleDirectionTag.ToRight)
        {
            return new Vector2(_spawnPoint.transform.position.x, UnityEngine.Random.Range(0.0f, _spawnPoint.transform.localScale.y / SpawnApture) * RandomNegative());
        }
        return Vector2.zero;
    }

    [SerializeField] private List<Wave> Waves = new List<Wave>();

    /// <summary>
    /// Only ChangeWave sets this, so Spawn and Update rely on ChangeWave having run first, as Start
    /// and Reset ensure.
    /// </summary>
    private Wave CurrentWave;

    [SerializeField] private int CurrentWaveIndex = 0;

    /// <summary>
    /// -1 means a reset goes back to the first wave, or keeps the current one in noob mode; any
    /// other value is the wave index a reset jumps to.
    /// </summary>
    public int ResetWaveIndex = -1;

    public float StopWatch;
    private float Interval;

    /// <summary>
    /// Bounds in seconds for the random gap between bonus spawns; with both at 0, a bonus spawns
    /// every frame while an ability is free.
    /// </summary>
    public float BonusTimer_Min = 0;
    public float BonusTimer_Max = 0;
    private float BonusTimer;

    [SerializeField] private GameObject SpawnPoint_Top;
    [SerializeField] private GameObject SpawnPoint_Bottom;
    [SerializeField] private GameObject SpawnPoint_Left;
    [SerializeField] private GameObject SpawnPoint_Right;

    /// <summary>
    /// The strip on which the current wave's obstacles appear, chosen by ChangeWave.
    /// </summary>
    private GameObject SpawnPoint;

    [SerializeField] private GameObject ObstaclePrefab;

    /// <summary>
    /// Found by name on Reset; ChangeWave skips all piece settings while it is null.
    /// </summary>
    [NonSerialized] public GameObject Piece;

    public CameraRotation CameraRotation;


    [SerializeField] private Animator EndCanvas;
    [SerializeField] private Animator PlayCanvas;

    private void Spawn()
    {
        Vector2 spawnPosition = GenerateSpawnPosition(CurrentWave.ObstacleDirectionTag, SpawnPoint, CurrentWave.SpawnApture);

        // Each tag is picked independently, with equal odds per list entry, so repeating an entry
        // weights it; e.g. [Fast, Fast, Slow] comes out fast two times in three.
        ObstacleRotationTag _orot = CurrentWave.ObstacleRotationTag[UnityEngine.Random.Range(0, CurrentWave.ObstacleRotationTag.Count)];
        ObstacleShapeTag _oshp = CurrentWave.ObstacleShapeTag[UnityEngine.Random.Range(0, CurrentWave.ObstacleShapeTag.Count)];
        ObstacleScaleTag _oscl = CurrentWave.ObstacleScaleTag[UnityEngine.Random.Range(0, CurrentWave.ObstacleScaleTag.Count)];
        ObstacleSpeedTag _ospd = CurrentWave.ObstacleSpeedTag[UnityEngine.Random.Range(0, CurrentWave.ObstacleSpeedTag.Count)];

        float RandomAngle;
        if (_orot == WaveManager.ObstacleRotationTag.Idle)
        {
            switch (CurrentWave.ObstacleAngleTag[UnityEngine.Random.Range(0, CurrentWave.ObstacleAngleTag.Count)])
            {
                case WaveManager.ObstacleAngleTag.Angle_Horizontal:
                    RandomAngle = 90;
                    break;
                case WaveManager.ObstacleAngleTag.Angle_Diagonal:
                    RandomAngle = 45;
                    break;
                default:
                    RandomAngle = 0;
                    break;
            }

        }
        else
        {
            RandomAngle = UnityEngine.Random.Range(0f, 360f);
        }

        var Obstacle = Instantiate(ObstaclePrefab, spawnPosition, Quaternion.identity);
        Obstacle _Obstacle = Obstacle.GetComponent<Obstacle>();


        switch (_orot)
        {
            case WaveManager.ObstacleRotationTag.Idle:
                _Obstacle.RotationSpeed = 0;
                break;
            case WaveManager.ObstacleRotationTag.Rotation_ClockWise:
                // Multiplies the prefab's own RotationSpeed, so that value acts as a base;
                // clockwise negates it, e.g. base 1 and wave speed 90 give -90.
                _Obstacle.RotationSpeed *= -CurrentWave.rotationSpeed;
                break;
            default:
                _Obstacle.RotationSpeed *= CurrentWave.rotationSpeed;
                break;
        }

        switch (_oshp)
        {
            case WaveManager.ObstacleShapeTag.Square:
                _Obstacle.Scale = CurrentWave.squareAxes;
                break;
            case WaveManager.ObstacleShapeTag.Rectangle:
                _Obstacle.Scale = CurrentWave.rectangleAxes;
                break;
        }

        // Final scale is the shape's axes times the global multiplier, times bigScale for Big;
        // e.g. axes (1, 2), multiplier 0.5 and bigScale 2 give (1, 2).
        _Obstacle.Scale *= PublicVariables.ObstaclesClass.ObstaclesScaleMultiplier;

        if (_oscl == WaveManager.ObstacleScaleTag.Big)
        {
            _Obstacle.Scale *= CurrentWave.bigScale;
        }

        switch (_ospd)
        {
            case WaveManager.ObstacleSpeedTag.Fast:
                _Obstacle.TravelSpeed = CurrentWave.fastSpeed;
                break;
            case WaveManager.ObstacleSpeedTag.Slow:
                _Obstacle.TravelSpeed = CurrentWave.slowSpeed;
                break;
        }

        _Obstacle.Angle = RandomAngle;

        switch (CurrentWave.ObstacleDirectionTag)
        {
            case WaveManager.ObstacleDirectionTag.ToUp:
                _Obstacle.TravelDirection = Vector2.up;
                break;
            case WaveManager.ObstacleDirectionTag.ToDown:
                _Obstacle.TravelDirection = Vector2.down;
                break;
            case WaveManager.ObstacleDirectionTag.ToLeft:
                _Obstacle.TravelDirection = Vector2.right;
                break;
            case WaveManager.ObstacleDirectionTag.ToRight:
                _Obstacle.TravelDirection = Vector2.left;
                break;
            default:
                break;
        }

        // Registering the obstacle lets ChangeObstaclesDirection redirect it when the wave
        // changes.
        PublicVariables.ObstaclesClass.Obstacles.Add(Obstacle);
    }

    private void ChangeWave()
    {
        // CurrentWaveIndex must be inside Waves here, or this throws.
        CurrentWave = Waves[CurrentWaveIndex];

        if (CurrentWave.NextLevel && PublicVariables.GameState.PlayState != PublicVariables.PlayState.Begin)
        {
            GameManager.NextLevel();
        }

        if (WaveManager.ObstacleDirectionTag.ToUp == CurrentWave.ObstacleDirectionTag)
        {
            SpawnPoint = SpawnPoint_Bottom;
            ChangeObstaclesDirection(Vector2.up);
        }
        else if (WaveManager.ObstacleDirectionTag.ToDown == CurrentWave.ObstacleDirectionTag)
        {
            SpawnPoint = SpawnPoint_Top;
            ChangeObstaclesDirection(Vector2.down);
        }
        else if (WaveManager.ObstacleDirectionTag.ToRight == CurrentWave.ObstacleDirectionTag)
        {
            SpawnPoint = SpawnPoint_Right;
            ChangeObstaclesDirection(Vector2.left);
        }
        else if (WaveManager.ObstacleDirectionTag.ToLeft == CurrentWave.ObstacleDirectionTag)
        {
            SpawnPoint = SpawnPoint_Left;
            ChangeObstaclesDirection(Vector2.right);
        }

        // Restarts the wave clock; any overshoot below zero from the last frame is dropped.
        StopWatch = CurrentWave.DeadTime;

        if (Piece != null)
        {
            if (CurrentWave.PieceScaleTag == PieceScaleTag.Resize)
            {
                Piece.GetComponent<RescaleAnimation>().Rescale(CurrentWave.PieceNewScale.x, CurrentWave.PieceNewScale.y);
                // These sound calls need a SoundManager in the scene.
                GameObject.FindObjectOfType<SoundManager>().Play("Maximize");
            }


            switch (CurrentWave.PieceRotationTag)
            {
                case PieceRotationTag.Idle:
                    // Idle stops the piece but keeps its previous speed; None, below, leaves
                    // rotation untouched.
                    Piece.GetComponent<Piece>().IsRotating = false;
                    break;
                case PieceRotationTag.Rotation_ClockWise:
                    Piece.GetComponent<Piece>().RotationSpeed = -CurrentWave.Piece_RotationSpeed;
                    Piece.GetComponent<Piece>().IsRotating = true;
                    GameObject.FindObjectOfType<SoundManager>().Play("Rotation");
                    break;
                case PieceRotationTag.Rotation_CounterClockWise:
                    Piece.GetComponent<Piece>().RotationSpeed = CurrentWave.Piece_RotationSpeed;
                    Piece.GetComponent<Piece>().IsRotating = true;
                    GameObject.FindObjectOfType<SoundManager>().Play("Rotation");
                    break;
                default:
                    break;
            }
        }


        switch (CurrentWave.CameraRotationTag)
        {
            case CameraRotationTag.Idle:
                CameraRotation.IsRotating = false;
                CameraRotation.RotationSpeed = CurrentWave.cameraRotationSpeed;
                break;
            case CameraRotationTag.Rotation_ClockWise:
                CameraRotation.RotationSpeed = -CurrentWave.cameraRotationSpeed;
                CameraRotation.IsRotating = true;
                GameObject.FindObjectOfType<SoundManager>().Play("Rotation");
                break;
            case CameraRotationTag.Rotation_CounterClockWise:
                CameraRotation.RotationSpeed = CurrentWave.cameraRotationSpeed;
                CameraRotation.IsRotating = true;
                GameObject.FindObjectOfType<SoundManager>().Play("Rotation");
                break;
            case CameraRotationTag.None:

                break;
            default:
                break;
        }

    }

    private void ChangeObstaclesDirection(Vector2 _direction)
    {
        // Turns every registered obstacle, including ones spawned in earlier waves, to the new
        // direction.
        foreach (var Obstacle in PublicVariables.ObstaclesClass.Obstacles)
        {
            Obstacle.GetComponent<Obstacle>().TravelDirection = _direction;
        }
    }

    private int RandomNegative()
    {
        // Integer Range excludes its upper bound, so this draws 1 or 2 and each sign has half the
        // chance.
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    public void Reset()
    {
        // With no reset index, normal mode returns to the first wave, while noob mode leaves
        // CurrentWaveIndex where it was and so restarts the current wave.
        if (ResetWaveIndex == -1)
        {
            if (!PublicVariables.GameState.NoobMode)
            {
                CurrentWaveIndex = 0;
            }
            else
            {
                Debug.Log("Noob Mode");
            }
        }
        else
        {
            CurrentWaveIndex = ResetWaveIndex;
        }

        PublicVariables.GameState.Level = 0;
        Piece = GameObject.Find("Piece");
        ChangeWave();
        StopWatch = CurrentWave.DeadTime;
        // Interval is set only here and after each spawn, so a reset also restarts the spawn
        // clock.
        Interval = CurrentWave.Interval;
    }

    /// <summary>
    /// Returns the index of the wave at which the count of NextLevel waves first equals the saved
    /// level; e.g. flags [no, yes, no, yes] with level 2 give 3, and level 0 gives 0. If the count
    /// never matches it returns the last index, and it returns -1 for an empty list.
    /// </summary>
    private int FindLastWave()
    {
        int waveCounter = 0;
        int index = -1;

        foreach (var wave in Waves)
        {
            if (wave.NextLevel)
            {
                waveCounter++;
            }
            index++;
            if (waveCounter == GameManager.LoadData().Level)
            {
                break;
            }
        }

        return index;
    }

    private void Start()
    {
        BonusTimer = UnityEngine.Random.Range(BonusTimer_Min, BonusTimer_Max);
        CurrentWaveIndex = FindLastWave();
        ChangeWave();
        StopWatch = CurrentWave.DeadTime;
    }
    private void Update()
    {
        // WaveStop freezes every timer here, the bonus and spawn timers included.
        if (!PublicVariables.GameState.WaveStop)
        {
            if (BonusTimer > 0)
            {
                // Bonus timing uses unscaled frame time, unlike the wave and spawn clocks, and
                // runs in any play state.
                BonusTimer -= Time.deltaTime;
            }
            else
            {
                // When all three abilities are active the timer stays at or below zero and this
                // check repeats each frame until one ends.
                if (!PublicVariables.BonusStates.OnImmunity || !PublicVariables.BonusStates.OnMinimizer || !PublicVariables.BonusStates.OnSlowMotion)
                {
                    BonusSpawn();
                    BonusTimer = UnityEngine.Random.Range(BonusTimer_Min, BonusTimer_Max);
                }
            }

            if (PublicVariables.GameState.PlayState == PublicVariables.PlayState.Play)
            {
                if (StopWatch > 0)
                {
                    StopWatch -= Time.deltaTime * PublicVariables.BonusStates.SlowMotion;
                }
                else
                {
                    // After the last wave the game ends instead of wrapping; the play state then
                    // leaves Play, so StopWatch stops counting.
                    if (CurrentWaveIndex < Waves.Count - 1)
                    {
                        CurrentWaveIndex++;
                        ChangeWave();
                    }
                    else
                    {
                        PlayCanvas.SetTrigger("Hide");
                        EndCanvas.SetTrigger("Show");
                        PublicVariables.GameState.PlayState = PublicVariables.PlayState.Gameover;
                    }
                }
            }
            // Spawning runs whenever waves are not stopped, not only in Play, so obstacles also
            // appear in Begin and after game over.
            if (Interval > 0)
            {
                Interval -= Time.deltaTime * PublicVariables.BonusStates.SlowMotion;
            }
            else
            {
                Spawn();
                Interval = CurrentWave.Interval;
            }
        }
    }
}
