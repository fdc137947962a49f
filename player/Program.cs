using System;
using UnityEngine;

namespace Player
{
    // Starts TitleScene, or the scene named by the first argument, as the editor's Play button would, then
    // reads one command a line from standard input until quit or the end of input.
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Scenes.Register();
            string scene = args.Length > 0 ? args[0] : "TitleScene";
            if (!Engine.HasScene(scene))
            {
                Console.Error.WriteLine("unknown scene: " + scene);
                return 2;
            }
            Engine.LoadScene(scene);
            Engine.Step();
            Host host = new Host(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!host.Execute(line)) return 0;
            }
            // The end of input quits, as closing the window would.
            Application.Quit();
            return 0;
        }
    }
}
