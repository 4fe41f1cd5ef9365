using System;
using System.Collections;
using UnityEngine;

namespace MyLibrary
{
    /// <summary>
    /// Runs an action once after a delay, as a coroutine of the given behaviour.
    /// </summary>
    public static class Timer
    {
        public static void Schedule(MonoBehaviour behaviour, float delay, Action action)
        {
            behaviour.StartCoroutine(Run(delay, action));
        }

        static IEnumerator Run(float delay, Action action)
        {
            yield return new WaitForSeconds(delay);
            action();
        }
    }
}
