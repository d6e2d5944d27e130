namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Holds the one splash screen shown from start-up until the main window loads; discovery
    /// reports its progress to the same screen.
    /// </summary>
    internal sealed class SplashManager
    {
        private static SplashScreen s_splashScreen = null;

        private SplashManager()
        { }

        public static SplashScreen SplashScreen
        {
            get
            {
                if (s_splashScreen == null || s_splashScreen.IsDisposed)
                {
                    s_splashScreen = new SplashScreen();
                }
                return s_splashScreen;
            }
        }

        public static void ShowSplash()
        {
            SplashScreen.ShowProgress();
            SplashScreen.Refresh();
        }

        public static void UpdatePhase(string phase)
        {
            SplashScreen.PhaseDescription(phase);
        }

        public static void CloseSplash()
        {
            if (s_splashScreen != null && !s_splashScreen.IsDisposed)
            {
                s_splashScreen.CloseSplash();
            }
        }
    }
}
