// Stand-in for Fabric's Crashlytics SDK, not the SDK: the crash-report service is not rebuilt, the
// report is written to the log.
using UnityEngine;

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public static void RecordCustomException(string name, string reason, string stackTrace)
        {
            Debug.LogError(string.Format("Crashlytics: {0} {1} {2}", name, reason, stackTrace));
        }
    }
}
