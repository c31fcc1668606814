/*
 * Unpacks a reply that bundles several messages: each entry of the "messages" array becomes a
 * CustomMessageBase, kept in array order.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class PackageMessage
{
    public byte identify;
    public List<CustomMessageBase> messages;

    public PackageMessage(JsonData data)
    {
        if (data.Keys.Contains("identify"))
        {
            identify = (byte)((int)data["identify"]);
        }
        // The key must exist; HttpManager builds this only after checking for it.
        var jsonMessages = data["messages"];
        messages = new List<CustomMessageBase>();
        for (int i = 0; i < jsonMessages.Count; i++)
        {
            messages.Add(new CustomMessageBase(jsonMessages[i]));
        }
    }
}
