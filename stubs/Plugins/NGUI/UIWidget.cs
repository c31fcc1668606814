// Stands in for NGUI's UIWidget, the base of the drawn widgets (UILabel, UISprite, UI2DSprite, UITexture):
// colour, alpha, depth and size, kept for the code to read back; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    // The blank placeholder art has no pixel size of its own to snap the widget to.
    public void MakePixelPerfect()
    {
    }
}
