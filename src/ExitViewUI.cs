/*
 * Shows an exit confirmation popup whose Sure button hands off to IAPController.Exit and whose
 * Close and Cancel buttons only hide it. On each show, with a chance set by
 * SDKSwitch.PopPointRate, a two-second timer later calls WoCaoNiMa. That call requests payment
 * 10005 only if the popup is still open.
 */
using UnityEngine;

public class ExitViewUI
{
    private GameObject m_ThisObj;
    private UIItemManager m_uiItemManager;

    private bool isInPay = false;
    private bool isInThisView = false;

    public ExitViewUI()
    {
        GameObject ob = Resources.Load<GameObject>("UI/Other/ExitViewUI");
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), ob);

        m_uiItemManager = m_ThisObj.GetComponent<UIItemManager>();

        m_uiItemManager["Btn_Close"] = new EventDelegate(() =>
        {
            this.Hide();
        });

        m_uiItemManager["Btn_Sure"] = new EventDelegate(() =>
        {
            this.Exit();
        });

        m_uiItemManager["Btn_Cancel"] = new EventDelegate(() =>
        {
            this.Hide();
        });
    }

    public void ShowUp()
    {
        isInThisView = true;
        m_ThisObj.SetActive(true);
        Init();
    }

    public void Hide()
    {
        isInThisView = false;
        m_ThisObj.SetActive(false);
    }

    private void Init()
    {
        // Random.Range with int arguments excludes the upper bound, so randomNum is 1 to 99. A
        // PopPointRate of 0 never starts the timer, and 99 or more always does.
        int randomNum = Random.Range(1, 100);
        if (randomNum <= SDKSwitch.Instance.PopPointRate)
        {
            TimerControl timer = new TimerControl(2, 0);
            m_uiItemManager.StartCoroutine(TimerControl.Timer(timer, null, null, () =>
            {
                WoCaoNiMa();
            }));
        }
    }

    private void Exit()
    {
        IAPController.instance.Exit(null);
    }

    private void WoCaoNiMa()
    {
        // Hide sets isInThisView to false, so closing the popup before the timer ends means Pay is
        // not called.
        if (!isInThisView)
        {
            return;
        }
        isInPay = true;
        IAPController.instance.Pay(10005, null, null);
    }
}
