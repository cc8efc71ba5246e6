// Test base: a fresh host and a fresh PlayerPrefs file per test; tests never run in parallel (the game keeps static state).
using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VirtualBarista.Tests
{
    public abstract class GameTest : IDisposable
    {
        protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "vb-prefs-" + Guid.NewGuid().ToString("N") + ".json");

        protected GameTest()
        {
            Host.Reset();
            typeof(VRConfig).TypeInitializer.Invoke(null, null);   // 게임의 정적 설정을 처음 값으로
            Environment.SetEnvironmentVariable("VB_PLAYERPREFS", PrefsFile);
            PlayerPrefs.DeleteAll();
        }

        public virtual void Dispose()
        {
            Host.Reset();
            File.Delete(PrefsFile);
        }
    }
}
