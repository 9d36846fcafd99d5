// Stand-in for NGUI's UI2DSprite: a widget that shows a Unity Sprite at a given size.
using System;
using UnityEngine;

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
    public int width = 100;
    public int height = 100;

    /// <summary>
    /// Sizes the widget to its sprite's own size in pixels. Without a sprite the size is kept.
    /// </summary>
    public void MakePixelPerfect()
    {
        if (sprite2D == null)
        {
            return;
        }
        width = (int)Math.Round(sprite2D.rect.width);
        height = (int)Math.Round(sprite2D.rect.height);
    }
}
