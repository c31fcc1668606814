/*
 * Runs quick-time events one at a time from a queue of ids. AddQteType stores each event's type
 * and time limit and starts it at once if nothing is queued ahead of it. StartQTE shows any
 * pending guide, enables the swipe or tap listener and runs a countdown coroutine on it. Gesture
 * and tap callbacks mark the current event passed, which ends the countdown early. ResetQTE then
 * stops both listeners, drops the head of the queue and starts the next, while results stay
 * readable by id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public class QTEManager
{
    /// <summary>
    /// One queued event: its id, gesture type, time limit in seconds, and whether the player has
    /// passed it.
    /// </summary>
    public class QTECheckInfo
    {
        public int qteID;
        public QTEType type;
        public float qteTime;
        public bool qteCheck;
        public QTECheckInfo(int _qteID, QTEType _type, float _time)
        {
            qteID = _qteID;
            type = _type;
            qteTime = _time;
            qteCheck = false;
        }
    }

    private static QTEManager m_instance;

    private QTECheckInfo currentQTE;
    /// <summary>
    /// qteIDPool holds the run order, and index 0 is the running event; qtePool keeps every entry
    /// by id, finished ones included, so GetQTEEventCheck can still answer.
    /// </summary>
    private List<int> qteIDPool;
    private Dictionary<int, QTECheckInfo> qtePool;
    private PointCloudRegognizer m_moveListener;
    private FingerUpDetector m_downListener;
    private PointCloudGesture m_PointGesture;


    public static QTEManager instance { get { return m_instance ?? (m_instance = new QTEManager()); } }

    public bool GetQTEEventCheck(int qteID)
    {
        // An id that was never added gives false, the same as an event that was not passed.
        if (!qtePool.ContainsKey(qteID))
        {
            UnityEngine.Debug.Log("他妈的QTE数量和事件数量不匹配！！！");
            return false;
        }

        return qtePool[qteID].qteCheck;
    }

    public static void Clear()
    {
        // The next access to instance builds a new manager.
        m_instance = null;
    }

    public void AddQteType(int _qteID, QTEType _type, float _time)
    {
        qteIDPool.Add(_qteID);
        // A duplicate id makes Dictionary.Add throw.
        qtePool.Add(_qteID, new QTECheckInfo(_qteID, _type, _time));

        // Count is 1 only when the queue was empty before this add, so the event starts now;
        // otherwise it waits for ResetQTE to reach it.
        if (qteIDPool.Count <= 1)
            StartQTE(qteIDPool[0]);
    }

    private void StartQTE(int _qteID)
    {
        currentQTE = qtePool[_qteID];

        if (!Guidance.instance.QteClickGuide && currentQTE.type == QTEType.Click)
            Guidance.instance.GuideToQteClick();

        if (!Guidance.instance.QteSlideUpGuide && currentQTE.type == QTEType.Up)
            Guidance.instance.GuideQteSlideUp();

        if (!Guidance.instance.QteSlideDownGuide && currentQTE.type == QTEType.Down)
            Guidance.instance.GuideQteSlideDown();


        // A None entry never starts a timer, so it is finished at once to let the next QTE start.
        if (currentQTE.type == QTEType.None) { ResetQTE(); return; }


        // Swipe types run the countdown on the move listener and taps on the finger-up listener,
        // so StopAllCoroutines on both in ResetQTE ends it either way.
        if (currentQTE.type != QTEType.Click)
        {
            m_moveListener.enabled = true;
            m_moveListener.StartCoroutine(QTETimer());
        }
        else
        {
            m_downListener.enabled = true;
            m_downListener.StartCoroutine(QTETimer());
        }

    }

    private IEnumerator QTETimer()
    {
        UIManager.GetUI<MainGameUI>().QTEAnimPlay(currentQTE.type);

        // Counts down from qteTime, and the fill ratio falls from 1 toward 0; with a 3 s limit,
        // after 1.5 s it shows 0.5.
        float time = currentQTE.qteTime;

        while (time > 0 && !currentQTE.qteCheck)
        {
            UIManager.GetUI<MainGameUI>().QTEFilled(time / currentQTE.qteTime);
            time -= Time.deltaTime;
            // Waits one frame per step.
            yield return 0;
        }

        ResetQTE();
    }

    private void OnCustomGesture(PointCloudGesture _gesture)
    {
        m_PointGesture = _gesture;
        
        // The result replaces any earlier value of qteCheck.
        currentQTE.qteCheck = CheckQTE();
        if (currentQTE.qteCheck == true)
        {
            UIManager.GetUI<MainGameUI>().QTESuccess(true);
            if (!Guidance.instance.QteSlideUpGuide && currentQTE.type == QTEType.Up)
                Guidance.instance.GuideQteSlideUpSucced();
        }
    }

    private void OnQTEClick(FingerUpEvent _down)
    {
        if (!Guidance.instance.QteClickGuide && currentQTE.type == QTEType.Click)
            Guidance.instance.GuideQteClickSucced();
        currentQTE.qteCheck = true;
        UIManager.GetUI<MainGameUI>().QTESuccess(true);
    }


    private bool CheckQTE()
    {
        // Up passes when the gesture ends at a larger y than it started, and Down when it ends at
        // a smaller y; equal heights fail. Click passes for any gesture, and other types fail.
        switch (currentQTE.type)
        {
            case QTEType.Up:
                if (m_PointGesture.StartPosition.y < m_PointGesture.Position.y) return true;
                break;
            case QTEType.Down:
                if (m_PointGesture.StartPosition.y > m_PointGesture.Position.y) return true;
                break;
            case QTEType.Click:

                return true;
        }
        return false;
    }

    private void ResetQTE()
    {
        UIManager.GetUI<MainGameUI>().QTEAnimStop();
        m_PointGesture = null;
        m_moveListener.StopAllCoroutines();
        m_moveListener.enabled = false;
        m_downListener.StopAllCoroutines();
        m_downListener.enabled = false;
        // Removes the finished head, then starts the next queued event if there is one.
        qteIDPool.RemoveAt(0);
        if (qteIDPool.Count >= 1) StartQTE(qteIDPool[0]);
    }

}
