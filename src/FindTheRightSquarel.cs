/*
 * Runs a picture match: the top sequence shows a random squirrel, and the bottom slots show it
 * once among distinct others. The player must click the matching slot. DoAsk sets up each round,
 * BottomSquarrelClicked judges clicks, and GoodEffectDone starts the next round or wins once asked
 * reaches toAsk. ColorizeSquarrel tints the bottom squirrels and tells their SquarrelMouseOver
 * whether hover may change their alpha.
 */
using UnityEngine;
using EduUtils;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using System.Collections.Generic;

public class FindTheRightSquarel : FendeTo_MainGameScript
{
    public AudioClip [] _clips;

    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    public LifeHUD lifeHUD;

    public int toAsk = 5;
    
    public ParticleSystemCleaner goodEffect;

    public ObjectSequence topSquarrel;
    /// <summary>
    /// Needs at least two slots, since DoAsk keeps drawing until the right slot differs from the
    /// previous round's.
    /// </summary>
    public ObjectSequence[] bottomSquarrels;
    [ReadOnly]
    public int asked;

    private Randomizer rndSquarrel;
    private int currentSquarrelIndex;
    private int goodBottomSquarrelIndex;
    /// <summary>
    /// Starts at -1 so the first round accepts any slot.
    /// </summary>
    private int previousGoodBottomSquarrelIndex;

    /// <summary>
    /// Slots already judged wrong this round; further clicks on them are ignored.
    /// </summary>
    private List<ObjectSequence> clickedSquarrels;

    private bool canClick;

    EduUtils.Sound.SoundManager _sManager;
    List<EduUtils.Sound.SoundClip> _soundClips;

    EduUtils.Sound.SoundClip _goodFXSoundclip;
    EduUtils.Sound.SoundClip _badFXSoundclip;

    void Start ()
    {
        EduUtils.Sound.SoundManager.reset();
        _sManager = EduUtils.Sound.SoundManager.getInstance();
        _soundClips = _sManager.addSounds(_clips, "VOICE");

        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        this.rndSquarrel = new Randomizer(this.topSquarrel.children,true);

        this.previousGoodBottomSquarrelIndex = -1;

        foreach (var squarrel in this.bottomSquarrels)
        {
            squarrel.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += this.BottomSquarrelClicked;
        }

        this.DoAsk();
    }

    void DoAsk()
    {
        // asked counts rounds started, so with toAsk 5 the game is won after the fifth round's
        // right click.
        this.asked += 1;
        
        this.clickedSquarrels = new List<ObjectSequence>();
        
        this.currentSquarrelIndex = rndSquarrel.getRandom();
        this.topSquarrel.setCurrentChildIndex(this.currentSquarrelIndex);
        
        // Redraws until the right slot changes, so the answer never sits in the same place twice
        // in a row.
        do
        {
            this.goodBottomSquarrelIndex = UnityEngine.Random.Range(0, this.bottomSquarrels.Length);
        } while (this.goodBottomSquarrelIndex == this.previousGoodBottomSquarrelIndex);

        this.previousGoodBottomSquarrelIndex = this.goodBottomSquarrelIndex;
        
        List<int> usedIndexes = new List<int>();
        // Seeding with the answer keeps the wrong slots from showing it, and adding each draw
        // keeps those slots distinct. The top sequence therefore needs at least as many children
        // as there are bottom slots.
        usedIndexes.Add(currentSquarrelIndex);

        for (var i = 0; i < this.bottomSquarrels.Length; i++)
        {
            if (!this.bottomSquarrels[i].gameObject.activeSelf)
            {
                // Shows again any slot hidden after the previous right click.
                this.bottomSquarrels[i].gameObject.SetActive(true);
            }

            if (i == this.goodBottomSquarrelIndex)
            {
                this.bottomSquarrels[i].setCurrentChildIndex(currentSquarrelIndex);
            }
            else
            {
                int rndIndex;

                do
                {
                    rndIndex = rndSquarrel.getRandom();
                }
                while (usedIndexes.Contains(rndIndex));
                usedIndexes.Add(rndIndex);

                this.bottomSquarrels[i].setCurrentChildIndex(rndIndex);
            }

            // Each slot starts as a dark silhouette at 0.7 alpha with hover on. This runs after
            // setCurrentChildIndex, so the tint and hover target the newly shown child.
            ColorizeSquarrel(Color.black, 0.7f, this.bottomSquarrels[i], true);
        }

        this.canClick = true;
    }
    
    void BottomSquarrelClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (this.canClick)
            {
                if (!this.clickedSquarrels.Contains(target))
                {
                     // A slot is right when it shows the same child index as the top squirrel.
                     if (target.CurrentChildIndex == this.topSquarrel.CurrentChildIndex)
                        {
                            this.canClick = false;
                            print("Good click!");
                            _goodFXSoundclip.Play();
                            // The answer turns full colour and opaque, with hover off so it stays
                            // that way.
                            this.ColorizeSquarrel(Color.white, 1f, target, false);
                            Instantiate(this.goodEffect, target.transform.position, Quaternion.identity).ParticleSystemDone += this.GoodEffectDone;

                            foreach (var squarrel in this.bottomSquarrels)
                            {
                                if (squarrel != target)
                                {
                                    squarrel.gameObject.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            if (this.lifeHUD.decreaseLifes() <= 0)
                            {
                                this.canClick = false;

                                print("END GAME BAD!");

                                die(GOOD_BAD.BAD);
                            }

                            _badFXSoundclip.Play();
                            print("Bad click!");
                            this.clickedSquarrels.Add(target);

                            // A wrong slot is dimmed to 0.5 alpha with hover off, so it stays
                            // visibly rejected.
                            this.ColorizeSquarrel(Color.black, 0.5f, target, false);
                        }
                    }
            }
        }
    }

    void GoodEffectDone(ParticleSystemEvent target)
    {
        // Reached once the right click's stars finish; clicks stay off until DoAsk enables them
        // again.
        if (this.asked >= this.toAsk)
        {
            print("END GAME GOOD!");
            die(GOOD_BAD.GOOD);
        }
        else
        {
            this.DoAsk();
        }
    }

    /// <summary>
    /// Requires a SquarrelMouseOver on the squirrel. The alpha argument overrides the colour's own
    /// alpha, so Color.black with 0.7 gives (0, 0, 0, 0.7).
    /// </summary>
    void ColorizeSquarrel(Color color, float alpha, ObjectSequence squarrel, bool canMouseOver)
    {
        SpriteRenderer spriteRenderer = squarrel.CurrentChild.GetComponent<SpriteRenderer>();
        SquarrelMouseOver squarrelMouseOver = squarrel.GetComponent<SquarrelMouseOver>();

        squarrelMouseOver.spriteRenderer = spriteRenderer;
        squarrelMouseOver.canMouseOver = canMouseOver;

        color.a = alpha;

        spriteRenderer.color = color;
    }
}
