/*
 * Holds the two chat panels: one for role lines, one for monster lines.
 */
using UnityEngine;

public class ChatCtrl : MonoBehaviour
{
    public ChatInfo roleChat;
    public ChatInfo monsterChat;
}
