// The start: registers the built game's scene list, loads scene 0 and runs the player loop in real time until Application.Quit.
using System;
using System.Threading;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Scenes.Register();
            Host.EchoText = true;
            Host.SceneLoaded += (index, name) => Console.WriteLine("[host] scene " + index + " (" + name + ") loaded");
            // The reader runs on a background thread so its blocking console reads do not hold up
            // the frame loop and do not keep the process alive once Main returns.
            new Thread(ReadKeys) { IsBackground = true }.Start();
            SceneManager.LoadScene(0);
            while (!Host.QuitRequested)
            {
                Host.Step();
                // Pauses one frame time after each step, cut to whole milliseconds by the int
                // cast, e.g. 1/60 s gives 16 ms.
                Thread.Sleep((int)(Host.FrameTime * 1000));
            }
            Console.WriteLine("[host] quit");
            return 0;
        }

        // 콘솔의 Esc를 Input의 KeyCode.Escape로 넘긴다
        static void ReadKeys()
        {
            while (true)
            {
                bool esc;
                if (Console.IsInputRedirected)
                {
                    int c = Console.In.Read();
                    // A negative value means the redirected input has ended; the thread then stops
                    // and no more Esc presses arrive.
                    if (c < 0) return;
                    esc = c == 27;
                }
                else esc = Console.ReadKey(true).Key == ConsoleKey.Escape;
                // Press and Release back to back make a single tap.
                if (esc) { Host.Press(KeyCode.Escape); Host.Release(KeyCode.Escape); }
            }
        }
    }
}
