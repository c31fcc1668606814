using UnityEngine;

/// <summary>
/// Reports a failed condition in the log; the caller goes on either way.
/// </summary>
public class UnityAssert
{
    public static void Assert(bool condition, string message)
    {
        if (!condition)
        {
            Debug.LogError(message);
        }
    }
}
