// Plain stand-in for two Standard Assets parts, not them: the cross-platform input manager, whose axes and
// buttons the host sets by input name, and the third person character, which moves its transform by the
// move it is given and keeps crouch and jump.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private static Dictionary<string, float> axes = new Dictionary<string, float>();
        private static Dictionary<string, int> pressedInFrame = new Dictionary<string, int>();
        private static HashSet<string> held = new HashSet<string>();

        public static void SetAxis(string name, float value) => axes[name] = value;
        public static float GetAxis(string name) => axes.GetValueOrDefault(name);
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => pressedInFrame.GetValueOrDefault(name, -1) == Engine.frame;
        public static void SetButtonUp(string name) => held.Remove(name);

        public static void SetButtonDown(string name)
        {
            held.Add(name);
            pressedInFrame[name] = Engine.frame;
        }
    }
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public bool Crouching, Jumping;

        public void Move(Vector3 move, bool crouch, bool jump)
        {
            transform.position += move;
            Crouching = crouch;
            Jumping = jump;
        }
    }
}
