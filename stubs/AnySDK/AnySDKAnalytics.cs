// Stand-in for the AnySDK analytics plug-in (namespace anysdk): it records and prints each call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace anysdk
{
    public class AnySDKParam
    {
        internal readonly Dictionary<string, string> values;
        public AnySDKParam(Dictionary<string, string> param) { values = new Dictionary<string, string>(param); }
        public override string ToString() { return string.Join(", ", values.Select(p => p.Key + "=" + p.Value)); }
    }

    public class AnySDKAnalytics
    {
        private static AnySDKAnalytics instance;

        /// <summary>Every call made, in order, as printed.</summary>
        internal readonly List<string> Calls = new List<string>();

        public static AnySDKAnalytics getInstance()
        {
            if (instance == null) instance = new AnySDKAnalytics();
            return instance;
        }

        private void Record(string call)
        {
            Calls.Add(call);
            Debug.Log("AnySDK: " + call);
        }

        public void startSession() { Record("startSession"); }
        public void stopSession() { Record("stopSession"); }
        public void logEvent(string eventId) { Record("logEvent " + eventId); }

        public void logEvent(string eventId, Dictionary<string, string> paramMap)
        {
            Record("logEvent " + eventId + " {" + string.Join(", ", paramMap.Select(p => p.Key + "=" + p.Value)) + "}");
        }

        public bool callFuncWithParam(string functionName, AnySDKParam param)
        {
            Record(functionName + " {" + param + "}");
            return true;
        }
    }
}
