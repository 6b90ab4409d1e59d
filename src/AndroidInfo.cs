/*
 * Reads the device serial from the static SERIAL field of android.os.Build, returning "Not
 * Android" whenever the Java call throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class AndroidInfo {
    public static string GetSerial() {
        try {
            var buildClass = new AndroidJavaObject("android.os.Build");
            return buildClass.GetStatic<string>("SERIAL");
        } catch {
            return "Not Android";
        }
    }
}
