/*
 * An animator state behaviour with no members, so it changes nothing.
 */
using UnityEngine;

public class StateTest : StateMachineBehaviour
{
}
