/*
 * Routes log calls to Unity's Debug console; LogDebug prints the same way as Log, and LogError
 * marks entries as errors.
 */
using UnityEngine;

namespace Utilities
{
    public class Logger
    {
        public static void Log(object msg)
        {
            Debug.Log(msg);
        }

        public static void LogDebug(object msg)
        {
            Debug.Log(msg);
        }

        public static void LogError(object msg)
        {
            Debug.LogError(msg);
        }
    }
}
