/*
 * Launches the built Example program as a child process twice and reads its console output: with
 * the Start_Unity argument it must report scene 1 loaded, and with no argument it must print the
 * error line and never reach scene 1. The Escape check then runs inside the test process, whose
 * own arguments lack Start_Unity, so scene 0 stays active and Escape only raises a quit request.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace VirtualBarista.Tests
{
    public class LaunchGateTests : GameTest
    {
        // 빌드된 example을 자식 프로세스로 띄워 출력에서 기다리는 줄을 찾는다
        string RunExample(string args, string waitFor, int afterMs)
        {
            // Runs Example.dll from the test output folder through dotnet. The path is quoted and
            // args follows it, so an empty args passes no arguments at all.
            var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" " + args)
            {
                RedirectStandardOutput = true, RedirectStandardInput = true, UseShellExecute = false,
            };
            // The child gets the same PrefsFile as the test through this variable.
            psi.Environment["VB_PLAYERPREFS"] = PrefsFile;
            using (Process p = Process.Start(psi))
            {
                var output = new System.Text.StringBuilder();
                var seen = new ManualResetEventSlim();
                // Output events arrive on a background thread, so the builder is locked here and
                // again at the final read. A null Data marks the end of the stream and is skipped.
                p.OutputDataReceived += (s, e) => { if (e.Data == null) return; lock (output) output.AppendLine(e.Data); if (e.Data.Contains(waitFor)) seen.Set(); };
                p.BeginOutputReadLine();
                // On a 60 second timeout the method goes on anyway and the caller's asserts fail
                // on the captured text. afterMs keeps the child printing afterwards; the refusal
                // case waits 1000 ms so a late scene 1 line would still be caught.
                seen.Wait(TimeSpan.FromSeconds(60));
                Thread.Sleep(afterMs);
                // Kills the whole process tree, then waits for exit so no further output lands
                // after the final read.
                p.Kill(true);
                p.WaitForExit();
                lock (output) return output.ToString();
            }
        }

        [Fact]
        public void LaunchGate()
        {
            string started = RunExample("Start_Unity", "[host] scene 1", 0);
            Assert.Contains("[host] scene 1 (License) loaded", started);

            string refused = RunExample("", "ERROR : 31118", 1000);
            Assert.Contains("ERROR : 31118", refused);
            Assert.DoesNotContain("[host] scene 1", refused);

            // Esc: 이 테스트 프로세스의 인자에는 Start_Unity가 없으므로 씬 0에 머문다
            Scenes.Register();
            SceneManager.LoadScene(0);
            Host.Step();
            Assert.Equal(0, Host.ActiveSceneIndex);
            Host.Press(KeyCode.Escape);
            Host.Release(KeyCode.Escape);
            Host.Step();
            Assert.True(Host.QuitRequested);
        }
    }
}
