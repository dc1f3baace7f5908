/*
 * Holds an identifier and forwards named key-value events to MtaService on device platforms. It
 * also converts string dictionaries into Java Properties objects for JNI calls on Android.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WelneViaMTAManager
{
    /// <summary>
    /// Events are sent by member name, e.g. event1 is reported as the string "event1".
    /// </summary>
    public enum MTA_EVENT_TYPE
    {
        none, DebugTest,

        event1, event2, event3, event4, event5, event6, event7, event8, event9, event10,
        event11, event12, event13, event14, event15, event16, event17, event18,

        HomePage, Login, PAY_coin, PAY_gem, PAY_lv, Register,
        
    }

    public string mid;

    public WelneViaMTAManager(string _mid)
    {
        Debug.Log("mid:" + _mid);
        mid = _mid;
    }

    /// <summary>
    /// 自定义事件
    /// </summary>
    public void SendCustomKVEvent(MTA_EVENT_TYPE _event, Dictionary<string, string> dict)
    {
        // In the editor and on desktop the event is dropped without being sent.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            MtaService.TrackCustomKVEvent(_event.ToString(), dict);
        }
    }



    /// <summary>
    /// Returns an empty Properties when dict is null; the caller owns the returned object and
    /// disposes it, as ReportCustomKVEvent does with using.
    /// </summary>
    public static AndroidJavaObject DictToJavaProperties(Dictionary<string, string> dict)
    {
        AndroidJavaObject jo = (new AndroidJavaObject("java.util.Properties"));
        if (dict != null)
        {
            // The setProperty method id is looked up once, and the args array is reused for every
            // pair.
            IntPtr method_Put = AndroidJNIHelper.GetMethodID(jo.GetRawClass(), "setProperty", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/Object;");
            object[] args = new object[2];
            foreach (KeyValuePair<string, string> kvp in dict)
            {
                // Each key and value becomes a Java String that is disposed right after
                // setProperty, releasing its reference while the Properties object keeps the
                // value.
                using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", kvp.Key))
                {
                    using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", kvp.Value))
                    {
                        args[0] = k;
                        args[1] = v;
                        AndroidJNI.CallObjectMethod(jo.GetRawObject(), method_Put, AndroidJNIHelper.CreateJNIArgArray(args));
                    }
                }
            }
        }
        return jo;
    }
}
