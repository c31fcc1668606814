/// <summary>
///static_audio资源静态表
///</summary>
public class StaticResourceData
{
    /// <summary>
    /// This uint key cannot hold negative ids. StaticAudioData uses the same two headers with an
    /// int id.
    /// </summary>
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute(new string[] { "资源ID" })]
    public uint n_ResourceID;//资源二进制文件名

    [ColumnMatachingAttribute(new string[] { "资源名" })]
    public string str_ResourceName;//资源名
}
