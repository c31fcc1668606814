/*
 * Plays a scripted conversation by id, at most once per id on this device, through a lazily
 * created singleton that owns the chat UI prefab. ShowChat starts the Show coroutine on that UI
 * component. Show displays the mask, pauses time unless guidance is active, and plays each part
 * through the role or monster panel in order, waiting for each to finish. It then restores time,
 * runs the callback and hides the UI. IsChating is true for the whole run and keeps
 * MaskViewManager.Hide from hiding the mask.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ChatManager
{
    public bool IsChating = false;
    private static ChatManager m_instance;
    public static ChatManager instance
    {
        get
        {
            if (m_instance != null)
            {
                return m_instance;
            }

            m_instance = new ChatManager();

            return m_instance;
        }
    }
    private ChatCtrl chatCtrl;
    private StaticChatPart lastChatData;
    /// <summary>
    /// Instantiates the chat prefab under the object named "UI Root", so the first access to
    /// instance needs that object in the scene.
    /// </summary>
    public ChatManager()
    {
        chatCtrl = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/Other/Chat")).GetComponent<ChatCtrl>();
    }

    /// <summary>
    /// 开始聊天
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_onComplete"></param>
    public void ShowChat(int _id, Action _onComplete = null)
    {
        chatCtrl.gameObject.SetActive(true);
        // The coroutine runs on the chat UI component because ChatManager is not a MonoBehaviour;
        // deactivating or destroying that object stops it.
        chatCtrl.StartCoroutine(Show(_id, _onComplete));
    }

    public void Stop()
    {
        // Clearing the instance makes the next access build a new chat UI. Destroy takes effect at
        // the end of the frame, so stopping coroutines afterwards still reaches the component.
        m_instance = null;
        GameObject.Destroy(chatCtrl.gameObject);
        chatCtrl.StopAllCoroutines();
    }

    private IEnumerator Show(int _id, Action _onComplete)
    {
        // The key is written before the chat plays, so a conversation cut off by Stop is not
        // replayed; an id already seen only runs the callback.
        if (PlayerPrefs.HasKey("chat_" + _id))
        {
            if (_onComplete != null)
            {
                _onComplete();
            }
            yield break;
        }
        else
        {
            PlayerPrefs.SetInt("chat_" + _id, 1);
        }

        IsChating = true;
        UIManager.GetUI<MaskViewManager>().ShowUp();
        StaticConversitionData chatData = CoreStaticDataManager.instance.GetChatDataByID(_id);

        // Time keeps running while guidance is waiting or active; otherwise gameplay freezes and
        // the panels animate ignoring time scale.
        if (!Guidance.instance.IsWait && !Guidance.instance.IsInGuidance)
        {
            Time.timeScale = 0;
        }

        for (int i = 0; i < chatData.ConCount; i++)
        {

            if (chatData.ChatPart[i].ChatType == eChatType.Monster)
            {
                chatCtrl.monsterChat.gameObject.SetActive(true);
                yield return chatCtrl.monsterChat.StartCoroutine(chatCtrl.monsterChat.ShowChat(chatData.ChatPart[i]));
                chatCtrl.monsterChat.gameObject.SetActive(false);
            }
            else if (chatData.ChatPart[i].ChatType == eChatType.Role)
            {
                chatCtrl.roleChat.gameObject.SetActive(true);
                yield return chatCtrl.roleChat.StartCoroutine(chatCtrl.roleChat.ShowChat(chatData.ChatPart[i]));
                chatCtrl.roleChat.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("designer is stupid man! chat id:" + _id);
            }
        }

        if (!Guidance.instance.IsWait && !Guidance.instance.IsInGuidance && !MainGameBase.GamePause)
        {
            Time.timeScale = 1;
        }

        if (_onComplete != null)
        {
            _onComplete();
        }

        chatCtrl.gameObject.SetActive(false);

        // Cleared before the mask is hidden, because MaskViewManager.Hide returns early while
        // IsChating is true.
        IsChating = false;

        if (!Guidance.instance.IsInGuidance && !Guidance.instance.IsInPlayGuidance)
        {
            UIManager.GetUI<MaskViewManager>().Hide();
        }
    }
}
