// Test base: a fresh host and a fresh PlayerPrefs file per test; tests never run in parallel (the game keeps static state).
using System;
using System.IO;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VirtualBarista.Tests
{
    public abstract class GameTest : IDisposable
    {
        protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "vb-prefs-" + Guid.NewGuid().ToString("N") + ".json");

        // 게임의 정적 설정(VRConfig)의 처음 값: 테스트가 바꾸기 전에 한 번 적어 두고, 테스트마다 되돌린다
        static readonly FieldInfo[] configFields = typeof(VRConfig).GetFields(BindingFlags.Public | BindingFlags.Static);
        static readonly object[] firstConfig = Array.ConvertAll(configFields, f => f.GetValue(null));

        protected static void ResetConfig()
        {
            for (int i = 0; i < configFields.Length; i++) configFields[i].SetValue(null, firstConfig[i]);
        }

        protected GameTest()
        {
            Host.Reset();
            ResetConfig();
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
