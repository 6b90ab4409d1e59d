using UnityEngine;
using UnityEngine.UI;

public class AndroidInfo {
    public static string GetSerial() {
        try {
            var buildClass = new AndroidJavaObject("android.os.Build");
            string serialString = buildClass.GetStatic<string>("SERIAL");
        
            return serialString;
        } catch {
            return "Not Android";
        }
    }
}
