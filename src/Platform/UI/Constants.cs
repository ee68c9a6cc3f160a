/*
 * Global switches for debug logging and the log level, changeable at runtime.
 */
namespace LorreVia.Platform.UI
{
    public class Constants
    {
        public static bool DEBUG_LOG = true;
        public static BDLogLevel LOG_LEVEL = BDLogLevel.APPDATA;
    }
}
