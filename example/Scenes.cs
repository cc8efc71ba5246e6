// The built game's scene list, as the scene files would hold it: the example and the tests register the same build actions.
using StandIn;
using UnityEngine;

namespace Example
{
    public static class Scenes
    {
        public const string Launcher = "Launcher", License = "License";

        public static void Register()
        {
            Host.AddScene(0, Launcher, BuildLauncher);
            Host.AddScene(1, License, BuildLicense);
        }

        public static void BuildLauncher()
        {
            new GameObject("ReadArguments").AddComponent<ReadArguments>();
        }

        public static void BuildLicense()
        {
            new GameObject("LicenseScene");
        }
    }
}
