// Stand-in for NGUI's UIGrid: the game only holds a reference to one and calls nothing on it.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
}
