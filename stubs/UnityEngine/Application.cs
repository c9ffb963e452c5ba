// Stand-in for UnityEngine.Application and Screen: persistentDataPath is a folder that the player
// program or a test chooses; SetResolution records its values.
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

        public static bool fullScreen { get; set; } = true;

        public static int refreshRate { get; private set; } = 60;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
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
                fullScreen = true;
                refreshRate = 60;
            };
        }
    }
}
