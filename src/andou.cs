/*
 * Animator state behaviour with no overrides, adding no state callbacks.
 */
using UnityEngine;

public class andou : StateMachineBehaviour
{
}
