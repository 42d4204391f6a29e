using UnityEngine;

// the game's log, written through the engine's log
public static class PrintWrapper
{
    public static void Print(string message)
    {
        Debug.Log(message);
    }
}
