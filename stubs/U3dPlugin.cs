// Stand-in for the game's Android ad and billing SDK, the Java class com.xstargame.sdk.U3dPlugin that the
// scripts reach through AndroidJavaClass. It shows no ad and takes no payment: it logs each command and event,
// answers a switch query "1" (on) for every ID and "0" (unpaid) for the purchase keys "1" to "3", and answers a
// command as UnitySendMessage does, with SDKCallU3D on the GameObject named GameObjectName on the next frame:
// "800" with "801", a purchase not at all unless a test marked it paid, any other command with its own ID.
using System.Collections.Generic;
using UnityEngine;

namespace com.xstargame.sdk
{
    public static class U3dPlugin
    {
        /// <summary>The GameObject that holds UnityConnectSDK; the SDK's answers go to it.</summary>
        public const string GameObjectName = "UnityConnectSDK";

        /// <summary>Switch answers set by a test's own call, by ID.</summary>
        public static readonly Dictionary<string, string> Switches = new Dictionary<string, string>();

        /// <summary>Purchase keys whose payment a test's own call marked made; each answers once.</summary>
        public static readonly HashSet<string> Paid = new HashSet<string>();

        static bool IsPurchase(string id)
        {
            return id == "1" || id == "2" || id == "3";
        }

        public static void U3dCallIOS(string id, string arg1, string arg2)
        {
            Debug.Log("SDK command " + id + " " + arg1 + " " + arg2);
            if (id == "800")
                Send("801");
            else if (!IsPurchase(id) || Paid.Remove(id))
                Send(id);
        }

        public static string U3dCallIOSBackString(string id, string arg1, string arg2)
        {
            string answer;
            if (Switches.TryGetValue(id, out answer))
                return answer;
            return IsPurchase(id) ? "0" : "1";
        }

        public static void getGameProgress(string name, string arg1, string arg2, string arg3, string arg4)
        {
            Debug.Log("SDK event " + name + " " + arg1 + " " + arg2 + " " + arg3 + " " + arg4);
        }

        public static string U3dCallSDKBackStatus(string id, string arg1, string arg2)
        {
            Debug.Log("SDK status " + id + " " + arg1 + " " + arg2);
            return U3dCallIOSBackString(id, arg1, arg2);
        }

        public static void TestReport(string id, string arg1, string arg2)
        {
            Debug.Log("SDK test report " + id + " " + arg1 + " " + arg2);
        }

        /// <summary>Hands the game a message from the SDK, as UnitySendMessage does.</summary>
        public static void Send(string message)
        {
            Engine.SendMessage(GameObjectName, "SDKCallU3D", message);
        }
    }
}
