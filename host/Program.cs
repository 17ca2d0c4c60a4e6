// The start: plays the part of the Unity player. It loads the Load scene, then plays each typed
// command (see README) and quits as the app does at the end of input.
using System;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            Driver.Boot();
            string line;
            while (!Player.Quitting && (line = Console.ReadLine()) != null)
                Console.Write(Driver.Run(line));
            if (!Player.Quitting) Player.Quit();
        }
    }
}
