using System;

namespace HyperDodgeSpaceStuff.Screens
{
    /// <summary>
    /// Runs one screen at a time. A screen that asked to move is destroyed after its Activity, and
    /// the next one is created and initialized at once but first runs on the next frame, so one
    /// click acts on one screen only.
    /// </summary>
    public static class ScreenManager
    {
        private static Screen objCurrentScreen;
        private static bool bFirstTimeCalled;

        /// <summary>
        /// When this returns, the screen has been initialized and its Activity called once.
        /// </summary>
        public static void Start(string strScreenType)
        {
            objCurrentScreen = CreateScreen(strScreenType);
            objCurrentScreen.Activity(true);
            bFirstTimeCalled = false;
        }

        public static void Activity()
        {
            objCurrentScreen.Activity(bFirstTimeCalled);
            bFirstTimeCalled = false;

            if (objCurrentScreen._NextScreen != null)
            {
                objCurrentScreen.Destroy();
                objCurrentScreen = CreateScreen(objCurrentScreen._NextScreen);
                bFirstTimeCalled = true;
            }
        }

        private static Screen CreateScreen(string strScreenType)
        {
            Screen objScreen = (Screen)Activator.CreateInstance(Type.GetType(strScreenType, true));
            objScreen.Initialize();
            return objScreen;
        }
    }
}
