/*
 * Wraps one server message: the header fields are read when present, and the payload is kept both
 * as JsonData and as a JSON string that DeSerialize turns into a typed object.
 */
using UnityEngine;
using LitJson;

public class CustomMessageBase
{
    public byte identify;
    public ushort msgType;
    public JsonData jsonData;
    public string jsonString;
    public CustomMessageBase(JsonData data)
    {
        if (data.Keys.Contains("identify"))
        {
            // The narrowing casts are unchecked: an identify of 300 becomes 44, and a msgType of
            // 70000 becomes 4464.
            identify = (byte)((int)data["identify"]);
        }
        if (data.Keys.Contains("msgType"))
        {
            msgType = (ushort)((int)data["msgType"]);
        }
        if (data.Keys.Contains("jsonData"))
        {
            jsonData = data["jsonData"];
            if (jsonData == null)
                jsonString = string.Empty;
            else
                jsonString = jsonData.ToJson();
        }
    }

    public T DeSerialize<T>()
    {
        if (string.IsNullOrEmpty(jsonString))
            return default(T);
        return JsonMapper.ToObject<T>(jsonString);
    }

}
