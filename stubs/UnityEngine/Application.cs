// Stand-in for UnityEngine.Application and Screen: persistentDataPath is a folder that the player
// program or a test chooses; SetResolution records its values, and the window mode is kept between
// starts in PlayerPrefs, as Unity's player keeps it.
namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "SaveData");

        public static bool isQuitRequested { get; private set; }

        public static void Quit()
        {
            isQuitRequested = true;
            Debug.Log("Application.Quit");
        }

        static Application()
        {
            Engine.Resetting += () => isQuitRequested = false;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;

        public static int height { get; private set; } = 1080;

        private const string FullScreenModeKey = "Screenmanager Fullscreen mode";

        private static bool? full;

        /// <summary>FullScreenMode as Unity's player saves it: 1 full screen window, 3 windowed.</summary>
        public static bool fullScreen => full ??= PlayerPrefs.GetInt(FullScreenModeKey, 1) != 3;

        public static int refreshRate { get; private set; } = 60;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            full = fullscreen;
            PlayerPrefs.SetInt(FullScreenModeKey, fullscreen ? 1 : 3);
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            SetResolution(width, height, fullscreen);
            refreshRate = preferredRefreshRate;
        }

        static Screen()
        {
            Engine.Resetting += () =>
            {
                width = 1920;
                height = 1080;
                full = null;
                refreshRate = 60;
            };
        }
    }
}
