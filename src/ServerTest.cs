/*
 * Debug screen that sends a url and parameter string to ServerHandlerManager.Instance and shows
 * the text it returns. The last values sent are kept in PlayerPrefs and restored in Awake, so the
 * fields survive restarts.
 */
using ServerSimulation;
using UnityEngine;

public class ServerTest : MonoBehaviour
{
    public string url = string.Empty;
    public string param = string.Empty;

    public string result = string.Empty;

    void Awake()
    {
        this.url = PlayerPrefs.GetString("url", string.Empty);
        this.param = PlayerPrefs.GetString("param", string.Empty);
    }

    void OnGUI()
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label("url:", GUILayout.Width(80));
        this.url = GUILayout.TextField(this.url);
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Label("param:", GUILayout.Width(80));
        this.param = GUILayout.TextField(this.param);
        GUILayout.EndHorizontal();
        if (GUILayout.Button("Send", GUILayout.Height(40)))
        {
            this.result = string.Empty;
            // When no handler instance exists, pressing Send only clears the result and nothing is
            // saved.
            if (ServerHandlerManager.Instance != null)
            {
                this.result = ServerHandlerManager.Instance.Invoke(this.url, this.param);
                PlayerPrefs.SetString("url", this.url);
                PlayerPrefs.SetString("param", this.param);
            }
        }
        GUILayout.TextArea(this.result, GUILayout.Width(Screen.width));
    }
}
