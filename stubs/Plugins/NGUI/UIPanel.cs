// Stands in for NGUI's UIPanel; src only declares fields of this type.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
