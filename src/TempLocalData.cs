/*
 * TempServerData holds a url, parameter and return string, each with a ColumnMataching attribute
 * naming one column, and url also marked ColumnKeyMataching. TempLocalData caps the frame rate at
 * 30 and saves PersistenceDataManager when the app pauses or quits.
 */
using PersistenceData;
using UnityEngine;
public class TempServerData
{
    [ColumnKeyMataching]
    [ColumnMataching(new string[]
    {
        "url"
    })]
    public string url;

    [ColumnMataching(new string[]
    {
        "param"
    })]
    public string param;

    [ColumnMataching(new string[]
    {
        "returnData"
    })]
    public string returnData;
}
public class TempLocalData : MonoBehaviour
{
    private void Awake()
    {
        Application.targetFrameRate = 30;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            // Pressing F calls TestFake on the player data with two fixed numbers.
            PersistenceDataManager.Player.TestFake(12391923, 19239123);
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Saves only when the app is being paused, not when it resumes.
        if (pauseStatus)
        {
            PersistenceDataManager.Save();
        }
    }

    private void OnApplicationQuit()
    {
        PersistenceDataManager.Save();
    }
}
