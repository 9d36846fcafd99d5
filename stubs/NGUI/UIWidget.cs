// Stand-in for NGUI's UIWidget: the shared colour of the widgets below, which TweenAlpha fades.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}
