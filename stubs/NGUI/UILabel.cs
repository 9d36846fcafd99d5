// Stand-in for NGUI's UILabel: a widget that shows a text.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
}
