/*
 * Moves the object named "CharacterCamera" along its local z as the user drags vertically over
 * this widget. The scroll view lookup stores a reference but plays no part in the movement.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Drag Scroll View")]
public class DargMove : MonoBehaviour
{

    public UIScrollView scrollView;
    public Transform target;
    UIPanel mPanel;
    UIScrollView mScroll;
    bool mAutoFind = false;
    bool mStarted = false;
    [HideInInspector][SerializeField]
    private UIScrollView draggablePanel;
    Transform mTrans;

    // Use this for initialization
    void Start()
    {
        target = GameObject.Find("CharacterCamera").transform;
        FindScrollView();
    }

    void FindScrollView()
    {
        UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(mTrans);

        // Adopts the scroll view found in the parents when none is assigned, or when the current
        // one was auto-found and differs.
        if (this.scrollView == null || (mAutoFind && this.scrollView != scrollView))
        {
            this.scrollView = scrollView;
            mAutoFind = true;
        }
        else if (this.scrollView == scrollView)
        {
            mAutoFind = true;
        }
        mScroll = this.scrollView;
    }

    void OnDrag(Vector2 delta)
    {
        // A 50 pixel vertical drag moves the target 0.5 units; horizontal drag is ignored.
        target.localPosition += new Vector3(0, 0, delta.y * 0.01f);
    }
}
