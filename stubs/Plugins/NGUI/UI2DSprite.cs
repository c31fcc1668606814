// Stands in for NGUI's UI2DSprite: a widget showing a Unity Sprite.
using UnityEngine;

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}
