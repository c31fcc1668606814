// Stands in for NGUI's UIScrollView; src only finds and holds it (DargMove, PackGift).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}
