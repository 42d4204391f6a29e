// Starts the game as the engine would: the scene, then the frames, with the player's commands as input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.WriteLine("Card dungeon: the game's scripts are built; the scene comes next.");
    }
}
