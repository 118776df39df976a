// Starts the game at its main menu and reads a user's commands, one a line, until the input ends
// or the game quits. "--debug WEAPON" puts the DEBUG object into the level, as a developer would.
using System;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "--debug")
                LevelScene.DebugWeapon = args[1];
            Console.WriteLine(Shell.Help);
            var shell = new Shell(Console.WriteLine);
            string line;
            while (!shell.Quit && (line = Console.ReadLine()) != null)
                shell.Run(line);
            PlayerPrefs.Save();
        }
    }
}
