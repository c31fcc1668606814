// Stands in for NGUI's SpringPanel: eases a panel's local position to a target, then stops.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        // Unlike NGUI's, this moves only the position, not the panel's clip offset.
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * Time.unscaledDeltaTime);
        if ((target - transform.localPosition).sqrMagnitude < 0.01f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}
