/*
 * Shows a random background sprite and crossfades to a different random one on request. SprBG
 * holds the visible sprite. A transition loads a different sprite into SprBG1 and fades it in. It
 * then copies that sprite into SprBG underneath and fades SprBG1 back out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RandomBG : MonoBehaviour {

    public static RandomBG instance;
    [SerializeField]
    private List<Sprite> BG;
    [SerializeField]
    private UI2DSprite SprBG;
    [SerializeField]
    private UI2DSprite SprBG1;
    [SerializeField]
    private UI2DSprite SprBG2;
    [SerializeField]
    private TweenAlpha TwABG1;
    [SerializeField]
    private TweenAlpha TwABG2;

    private void Awake()
    {
        instance = this;    
    }
    
    void Start () {
        SprBG.sprite2D = RdBG();
    }

    public Sprite RdBG()
    {
        int index = Random.Range(0, BG.Count);
        return BG[index];
    }

    public void TransitionsEffectBG()
    {
        StartCoroutine(ActiveEffectBG());
    }

    IEnumerator ActiveEffectBG()
    {
        
        while(SprBG1.sprite2D == SprBG.sprite2D)
        {
            SprBG1.sprite2D = RdBG();
        }
        TwABG1.PlayForward();
        // TwABG1 disables itself when its fade finishes, so this waits out the fade-in before the
        // swap.
        yield return new WaitWhile(() => TwABG1.enabled);
        SprBG.sprite2D = SprBG1.sprite2D;
        TwABG1.PlayReverse();
    }
}
