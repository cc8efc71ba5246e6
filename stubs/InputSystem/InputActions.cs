// Stand-in for Unity's Input System actions (UnityEngine.InputSystem): an asset of named maps of named actions; the host performs an action.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    // 씬 빌드가 만든다: new InputActionAsset(), AddActionMap("System Popup").AddAction("SystemButton")
    public class InputActionAsset : Object
    {
        readonly List<InputActionMap> maps = new List<InputActionMap>();
        public InputActionMap AddActionMap(string name) { var m = new InputActionMap(name); maps.Add(m); return m; }
        public InputActionMap FindActionMap(string name) { return maps.Find(m => string.Equals(m.name, name, StringComparison.OrdinalIgnoreCase)); }
    }

    public class InputActionMap
    {
        readonly List<InputAction> actions = new List<InputAction>();
        public string name { get; }
        public InputActionMap(string name) { this.name = name; }
        public InputAction AddAction(string name) { var a = new InputAction(name); actions.Add(a); return a; }
        public InputAction FindAction(string name) { return actions.Find(a => string.Equals(a.name, name, StringComparison.OrdinalIgnoreCase)); }
    }

    public class InputAction
    {
        public struct CallbackContext { }

        public string name { get; }
        public bool enabled { get; private set; }
        public event Action<CallbackContext> performed;

        public InputAction(string name) { this.name = name; }
        public void Enable() { enabled = true; }
        public void Disable() { enabled = false; }

        // 호스트(테스트): 버튼을 누른 것처럼; 켜져 있을 때만 performed가 온다 (처리기의 예외는 기록하고 넘어간다)
        public bool Perform()
        {
            if (!enabled) return false;
            if (performed == null) return true;
            foreach (Action<CallbackContext> h in performed.GetInvocationList())
            {
                try { h(new CallbackContext()); }
                catch (Exception e) { StandIn.Host.LogException(e); }
            }
            return true;
        }
    }
}
