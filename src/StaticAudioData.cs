/*
 * Record that pairs an integer resource ID key with a resource name string.
 */
using UnityEngine;

public class StaticAudioData
{
    [ColumnMatachingAttribute(new string[] { "资源ID" })]
    [ColumnKeyMatachingAttribute]
    public int id;

    [ColumnMatachingAttribute(new string[] { "资源名" })]
    public string audioName;
}
