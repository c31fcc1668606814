// Stand-in for Unity's Handheld movie player: there is no screen, so a movie plays nothing and the call returns at once.
namespace UnityEngine
{
    public enum FullScreenMovieControlMode { Hidden = 3 }

    public enum FullScreenMovieScalingMode { AspectFit = 1 }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
        }
    }
}
