// Stand-in for the push service (OneSignal): it registers this device and hands the game the
// device's push id, the same for the same device.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class OneSignal
{
    public static void IdsAvailable(Action<string> onIdsAvailable)
    {
        onIdsAvailable(new Guid(MD5.HashData(Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier))).ToString());
    }
}
