using System;
using UnityEngine;

public static class Program
{
    // Builds the scene and runs the engine stand-in's frames on the commands from standard input.
    public static void Main()
    {
        new Scene();
        Engine.Run(Console.In);
    }
}
