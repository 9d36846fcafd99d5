// Stand-in for NGUI's UISprite: a widget that shows a sprite picked by name from its atlas.
using UnityEngine;

public class UISprite : UIWidget
{
    public string spriteName = "";
}
