/*
 * Holds inspector references to the GameController and two grid objects with their
 * GridLayoutGroups.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map : MonoBehaviour {

    public GameController GcTrll;
    public GameObject Grid1;
    public GameObject Grid2;
    public GridLayoutGroup GridLayoutGroup1;
    public GridLayoutGroup GridLayoutGroup2;
}
