/*
 * Plays one chat line in a speech panel. It places the panel by entry side, spawns the speaker's
 * model under the left or right anchor, and plays the panel's entry animation. It then types the
 * text out one character per frame. ShowChat runs as a coroutine until SkipChat has been called
 * twice, or once after the text has fully appeared; the skip and textCount fields are the state
 * both share. When ShowChat ends, it clears the text and destroys the spawned model.
 */
using UnityEngine;
using System.Collections;

public class ChatInfo : MonoBehaviour
{
    public AnimationCtrl chatAnim;
    public UILabel nameLabel;
    public UILabel textLabel;
    public Transform leftPa;
    public Transform rightPa;
    public GameObject arrow;
    /// <summary>
    /// Clip name of the panel's entry animation, cached in Awake and replayed whenever the speaker
    /// or side changes.
    /// </summary>
    private string animName;
    private Transform thisT;
    /// <summary>
    /// Model spawned by CareatMod for the current line; ShowChat destroys it when the line ends.
    /// </summary>
    private GameObject currentObj;
    /// <summary>
    /// Step flag shared with SkipChat: 0 while typing, nonzero once the full text is shown, and
    /// 9999999 to end the ShowChat loop.
    /// </summary>
    private int skip = 0;
    private StaticChatPart currentChatPart;

    /// <summary>
    /// Number of characters currently revealed; ShowChat increments it once per frame.
    /// </summary>
    private int textCount = 0;

    // Use this for initialization
    public void Awake()
    {
        animName = chatAnim.anim.clip.name;
        thisT = transform;
    }

    public IEnumerator ShowChat(StaticChatPart _chatPart)
    {
        skip = 0;
        textCount = 0;
        arrow.SetActive(false);

        // The chat type, entry side and speaker match the previous line, so the panel stays where
        // it is and skips its entry animation; only a new model is spawned.
        if (currentChatPart != null && _chatPart.ChatType == currentChatPart.ChatType && _chatPart.EnterType == currentChatPart.EnterType && _chatPart.RoleId == currentChatPart.RoleId)
        {
            currentChatPart = _chatPart;
            CareatMod();
        }
        else
        {
            currentChatPart = _chatPart;

            // Bottom entries sit at y -600 and top entries at the origin; left and right differ
            // only in which anchor CareatMod uses.
            switch (currentChatPart.EnterType)
            {
                case eChatEnterType.LeftBottom:
                    thisT.localPosition = new Vector3(0, -600, 0);
                    break;
                case eChatEnterType.LeftUp:
                    thisT.localPosition = Vector3.zero;
                    break;
                case eChatEnterType.RightBottom:
                    thisT.localPosition = new Vector3(0, -600, 0);
                    break;
                case eChatEnterType.RightUp:
                    thisT.localPosition = Vector3.zero;
                    break;
            }

            CareatMod();

            // Waits for the entry animation, played ignoring time scale because ChatManager can
            // run a chat with Time.timeScale at 0.
            yield return StartCoroutine(chatAnim.IgnoreTimeScalePlay(animName, 1f, null, 0, null, WrapMode.Once));
        }

        // Example with Content "Hello": frames show "" up to "Hello" as textCount goes from 0 to
        // 5. On the next frame textCount is 6 and the label already holds 5 characters, so the
        // arrow appears and skip becomes 1. The next SkipChat sets 9999999 and ends the loop.
        while (skip != 9999999)
        {
            if (textCount <= currentChatPart.Content.Length)
            {
                textLabel.text = currentChatPart.Content.Substring(0, textCount);
            }
            else if (textLabel.text.Length == currentChatPart.Content.Length)
            {
                arrow.SetActive(true);
                skip = 1;
            }
            yield return 0;
            textCount++;
        }

        textLabel.text = string.Empty;
        Destroy(currentObj);
    }

    /// <summary>
    /// Uses the left anchor for LeftBottom and LeftUp and the right anchor otherwise. It spawns the
    /// speaker's prefab there, sets the name label and loops its idle animation ignoring time
    /// scale. Chat types other than Role and Monster spawn nothing and leave currentObj unchanged.
    /// </summary>
    private void CareatMod()
    {
        Transform targetTr;
        if (currentChatPart.EnterType == eChatEnterType.LeftBottom || currentChatPart.EnterType == eChatEnterType.LeftUp)
        {
            targetTr = leftPa;
        }
        else
        {
            targetTr = rightPa;
        }

        if (currentChatPart.ChatType == eChatType.Role)
        {
            // Role models use a fixed scale of 400; monsters take theirs from the NPC data.
            targetTr.transform.localScale = new Vector3(400, 400, 400);
            // A negative RoleId stands for the player's selected role.
            int roleID = currentChatPart.RoleId < 0 ? CoreDataManager.SelectedRoleData.roleId : currentChatPart.RoleId;
            StaticRoleData roleData = CoreStaticDataManager.instance.GetRoleByID(roleID);
            string resourceName = CoreStaticDataManager.instance.GetResourceById(roleData.modId).str_ResourceName;
            RoleCtrl roleCtrl = NGUITools.AddChild(targetTr.gameObject, ResourcesManager.GetResoure<RoleCtrl>(ResourcesType.Role, resourceName).gameObject).GetComponent<RoleCtrl>();

            if (roleCtrl.dustEffect != null)
            {
                roleCtrl.dustEffect.Stop();
            }

            // Stored so ShowChat can destroy this model when the line ends.
            currentObj = roleCtrl.gameObject;
            nameLabel.text = roleData.name;
            StartCoroutine(roleCtrl.animCtrl.IgnoreTimeScalePlay(roleData.idleActId, 1f, null, 0, null, WrapMode.Loop));
        }
        else if (currentChatPart.ChatType == eChatType.Monster)
        {
            StaticNpcData nsc = CoreStaticDataManager.instance.GetNpcByID(currentChatPart.RoleId);
            targetTr.transform.localScale = new Vector3(nsc.scaleRate, nsc.scaleRate, nsc.scaleRate);
            string resourceName = CoreStaticDataManager.instance.GetResourceById(nsc.n_mondelID).str_ResourceName;
            MonsterCtrl monsterCtrl = NGUITools.AddChild(targetTr.gameObject, ResourcesManager.GetResoure<MonsterCtrl>(ResourcesType.Monster, resourceName).gameObject).GetComponent<MonsterCtrl>();
            currentObj = monsterCtrl.gameObject;
            nameLabel.text = nsc.str_name;
            StartCoroutine(monsterCtrl.animCtrl.IgnoreTimeScalePlay(nsc.n_idel_actID, 1f, null, 0, null, WrapMode.Loop));
        }
    }

    /// <summary>
    /// The first call shows the whole text at once: textCount jumps past the content length, which
    /// stops the typing branch, and skip becomes the content length. Any later call sets skip to
    /// 9999999, which ends ShowChat. Does nothing before any line has been shown.
    /// </summary>
    public void SkipChat()
    {
        if (currentChatPart == null)
            return;

        if (skip == 0)
        {
            skip = currentChatPart.Content.Length;
            textCount = 9999999;
            textLabel.text = currentChatPart.Content;
        }
        else
        {
            skip = 9999999;
        }
    }
}
