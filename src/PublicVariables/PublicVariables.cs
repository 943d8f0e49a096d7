/*
 * Shares game-wide state through static fields and enums that scripts read and write directly.
 * WaveManager fills the obstacle list, reads the bonus flags and scales its timers by the
 * slow-motion factor. Camera dimensions are computed once from the main camera and cached. A
 * rotation helper eases an object back to zero rotation, one step per call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PublicVariables
{
    public static class ObstaclesClass
    {
        public static List<GameObject> Obstacles = new List<GameObject>();
        /// <summary>
        /// Factor applied to every spawned obstacle's scale on top of the wave's axes; 1 leaves
        /// sizes unchanged.
        /// </summary>
        public static float ObstaclesScaleMultiplier = 1;
    }

    public static class BonusStates
    {
        public static List<GameObject> Bonuses = new List<GameObject>();
        public static List<GameObject> Handelers = new List<GameObject>();
        public static bool OnMinimizer = false;
        public static bool OnSlowMotion = false;
        public static bool OnImmunity = false;

        /// <summary>
        /// Multiplier on frame time for the wave and spawn countdowns; e.g. 0.5 makes a 2-second
        /// interval last 4 seconds.
        /// </summary>
        public static float SlowMotion = 1;

        public static Coroutine MinimizerCoroutine;
        public static Coroutine SlowMotionCoroutine;
        public static Coroutine ImmunityCoroutine;
        public static int CoroutineScale = 1;
    }

    public static class GameState
    {
        public static int Level;
        public static bool NewRecord = false;
        public static PlayState PlayState;
        public static bool WaveStop;
        /// <summary>
        /// When true, a reset with no reset index keeps the current wave instead of returning to
        /// the first.
        /// </summary>
        public static bool NoobMode = false;
    }

    public enum PlayState
    {
        Begin,
        Gameover,
        Play,
        Pause
    }

    public enum BonusAbility
    {
        Minimizer, SlowMotion, Immunity
    }

    public static class MainCamera
    {
        /// <summary>
        /// Evaluated once, when the class is first initialized, so Camera.main must exist then, and
        /// later size or aspect changes are not picked up; e.g. orthographic size 5 and aspect 0.5
        /// give height 10 and width 5.
        /// </summary>
        private static float cameraHeight = 2f * Camera.main.orthographicSize;
        private static float cameraWidth = cameraHeight * Camera.main.aspect;

        public static float CameraHeight
        {
            get { return cameraHeight; }
        }

        public static float CameraWidth
        {
            get { return cameraWidth; }
        }
    }

    public static class Rotation
    {
        /// <summary>
        /// Steps the object's rotation toward zero by at most the absolute value of _rSpeed degrees
        /// per call, by the shorter way. At exactly 0 degrees nothing happens.
        /// </summary>
        public static void ResetRotation(GameObject _g, float _rSpeed)
        {
            float _r = 0;
            CircleSide _side = CircleHalf(_g.transform, _rSpeed);

            // _r is -1 for every negative speed and 1 otherwise, in either half, so _r * _rSpeed
            // is never negative; e.g. a speed of -30 gives a 30-degree step, and RotateTowards
            // itself takes the shorter way.
            if (_side == CircleSide.UpHalf && ClockWise(_rSpeed))
            {
                _r = -1;
            }
            else if (_side == CircleSide.DownHalf && ClockWise(_rSpeed))
            {
                _r = -1;
            }
            else if (_side == CircleSide.UpHalf && !ClockWise(_rSpeed))
            {
                _r = 1;
            }
            else if (_side == CircleSide.DownHalf && !ClockWise(_rSpeed))
            {
                _r = 1;
            }

            if (_side != CircleSide.None)
            {
                _g.transform.rotation = Quaternion.RotateTowards(_g.transform.rotation, Quaternion.identity, _r * _rSpeed);
            }

        }

        private enum CircleSide
        {
            UpHalf,
            DownHalf,
            None
        }

        private static CircleSide CircleHalf(Transform _t, float _s)
        {
            // eulerAngles.z lies in [0, 360), so exactly 0 falls through to None and stops further
            // turning; exactly 180 has no shorter way and takes the half matching the speed's
            // sign.
            if (_t.eulerAngles.z < 180 && _t.eulerAngles.z > 0)
            {
                return CircleSide.UpHalf;
            }
            else if (_t.eulerAngles.z > 180 && _t.eulerAngles.z < 360)
            {
                return CircleSide.DownHalf;
            }
            else if (_t.eulerAngles.z == 180)
            {
                if (ClockWise(_s))
                {
                    return CircleSide.DownHalf;
                }
                else
                {
                    return CircleSide.UpHalf;
                }

            }
            else
            {
                return CircleSide.None;
            }
        }

        private static bool ClockWise(float _rotationSpeed)
        {
            if (_rotationSpeed < 0)
            {
                return true;
            }
            return false;
        }
    }

    public enum ColumnSide
    {
        Left,
        Right,
        Top,
        Bottom,
    }
}
