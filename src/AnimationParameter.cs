/*
 * Holds two callbacks set from outside: OnAnimComplete runs its callback and then destroys this
 * GameObject, and OnAnimDelay only runs its own.
 */
using UnityEngine;

public class AnimationParameter : MonoBehaviour {

    public Color fogColor;
    public Color skyColor;

    public System.Action _onAnimComplete;
    public System.Action _onAnimDelay;

    public void OnAnimComplete()
    {
        if (_onAnimComplete != null)
        {
            _onAnimComplete();
        }

        Destroy(gameObject);
    }

    public void OnAnimDelay()
    {
        if (_onAnimDelay != null)
        {
            _onAnimDelay();
        }
    }
}
