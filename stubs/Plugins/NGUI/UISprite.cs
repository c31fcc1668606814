// Stands in for NGUI's UISprite: a widget naming its atlas sprite, with a fill amount for bars.
public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}
