// Stand-in for Unity's UnityEngine.Screen (not Unity's code): a fixed 720 x 1280 portrait screen
// whose safe area is the whole screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static Rect safeArea { get { return new Rect(0f, 0f, width, height); } }
    }
}
