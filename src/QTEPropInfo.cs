/*
 * Settings for one prop row, set directly or parsed from a pipe-separated string.
 */
using UnityEngine;
using System;

/// <summary>
/// 道具信息
/// </summary>
public class QTEPropInfo
{
    /// <summary>
    /// 要复制出来生成道具的对象
    /// </summary>
    public Transform cloneObj;

    /// <summary>
    /// 道具ID
    /// </summary>
    public int propID;

    public float radius = 1;

    public float startProgress;

    public float endProgress;

    public int splitCount;

    public bool singleProp;


    public QTEPropInfo()
    {

    }

    /// <summary>
    /// Field order is propID|startProgress|endProgress|splitCount|radius|singleProp, for example
    /// 3|10|50|4|1.5|false. Floats use the invariant culture, so a dot decimal parses on any
    /// locale; fewer than six fields throws.
    /// </summary>
    public QTEPropInfo(string _infoData)
    {
        string[] datas = _infoData.Split('|');
        propID = Convert.ToInt32(datas[0]);
        startProgress = Convert.ToSingle(datas[1], System.Globalization.CultureInfo.InvariantCulture);
        endProgress = Convert.ToSingle(datas[2], System.Globalization.CultureInfo.InvariantCulture);
        splitCount = Convert.ToInt32(datas[3]);
        radius = Convert.ToSingle(datas[4], System.Globalization.CultureInfo.InvariantCulture);
        singleProp = Convert.ToBoolean(datas[5]);
    }
}
