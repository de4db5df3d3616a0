/*
 * Thirty seconds after Start, and every thirty seconds after that, logs and asks LRGameLogic to
 * change table.
 */
using UnityEngine;

public class AutoChangeTable : MonoBehaviour
{
    void Start()
    {
        InvokeRepeating("HandlerAutoChangeTable", 30, 30);
    }
    void HandlerAutoChangeTable()
    {
        NGUILogger.Log("system: auto change table");
        Game.LRGameLogic.sharedInst().AutoChangeTable();
    }
}
