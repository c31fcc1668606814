/*
 * Plays the opening movie full screen with its controls hidden, then loads the main scene.
 */
using UnityEngine;

public class MediaController : MonoBehaviour
{
    void Start()
    {
        Handheld.PlayFullScreenMovie("Opening.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);
        Application.LoadLevel("MainScene");
    }
}
