// Stand-ins for the outside packages that cannot be had here: the third-person climbing package
// (DiasGames.ThirdPersonSystem), device vibration (MoreMountains.NiceVibrations), the on-screen
// joystick (CnControls) and the analytics service (Umeng). Only the members the game calls, plus
// the host's way to set a joystick axis.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DiasGames.ThirdPersonSystem
{
    public class AnimatorManager : MonoBehaviour
    {
        public void SetAnimatorState (string state)
        {
            GetComponent<Animator> ().Play (state);
        }
    }

    // The move input that the package's locomotion reads.
    public class UnityInputManager : MonoBehaviour
    {
        public Vector2 Move;
    }
}

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes
    {
        Failure
    }

    public static class MMVibrationManager
    {
        public static void Haptic (HapticTypes type, bool defaultToRegularVibrate)
        {
            Console.WriteLine ("[vibrate] " + type);
        }
    }
}

namespace CnControls
{
    public static class CnInputManager
    {
        static Dictionary<string, float> axes = new Dictionary<string, float> ();

        public static float GetAxis (string axisName) => axes.GetValueOrDefault (axisName);

        // The host's part: sets an axis as a dragged stick would.
        public static void SetAxis (string axisName, float value) => axes [axisName] = value;
    }
}

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId (string appKey, string channelId)
        {
            Console.WriteLine ("[analytics] started, channel " + channelId);
        }
    }
}
