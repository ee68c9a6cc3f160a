/*
 * Holds one lazily created set of platform and logging flags named after Unity scripting symbols.
 * Nothing here reads preprocessor defines, so each flag stays false until some caller assigns it
 * at runtime.
 */
namespace LorreVia.Platform
{
    public class CompilerDerivatives
    {
        static CompilerDerivatives mInstance;

        public static CompilerDerivatives Instance
        {
            get
            {
                // The first access to Instance creates the object, and every later access returns
                // that same object.
                if (mInstance == null)
                {
                    mInstance = new CompilerDerivatives();
                }

                return mInstance;
            }
        }

        private bool mUnityEditor = false;

        public bool UNITY_EDITOR
        {
            get { return mUnityEditor; }
            set { mUnityEditor = value; }
        }

        private bool mUnityAndroid = false;

        public bool UNITY_ANDROID
        {
            get { return mUnityAndroid; }
            set { mUnityAndroid = value; }
        }
        private bool mUnityIos = false;

        public bool UNITY_IOS
        {
            get { return mUnityIos; }
            set { mUnityIos = value; }
        }
        private bool mLog2File = false;

        public bool LOG2FILE
        {
            get { return mLog2File; }
            set { mLog2File = value; }
        }
        private bool mUnityStandAlone = false;

        public bool UNITY_STANDALONE
        {
            get { return mUnityStandAlone; }
            set { mUnityStandAlone = value; }
        }
    }
}
