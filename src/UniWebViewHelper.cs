using UnityEngine;

#if UNITY_IPHONE && (UNITY_3_5 || UNITY_4_0 || UNITY_4_0_1 || UNITY_4_1 || UNITY_4_1_1 || UNITY_4_2)
using UnityEngine.MiniJSON;
#endif

#if UNITY_ANDROID && (UNITY_3_5 || UNITY_4_0 || UNITY_4_0_1 || UNITY_4_1 || UNITY_4_1_1 || UNITY_4_2)
using UnityEngine.MiniJSON;
#endif

public class UniWebViewHelper
{
    public static bool RunningOnRetinaIOS()
    {
        
#if UNITY_IPHONE && (UNITY_3_5 || UNITY_4_0 || UNITY_4_0_1 || UNITY_4_1 || UNITY_4_1_1 || UNITY_4_2)
        if(UniWebViewEditor.IsIOS7RetinaTabletQuirk()){
			return true;
		}

        string currentModel = iPhone.generation.ToString().ToLower();
        return currentModel.Contains("retina");
#endif
        return false;
    }
}
