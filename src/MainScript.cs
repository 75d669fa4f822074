/*
 * Runs a clicking game in which each Click raises count while a coroutine drains it at a rate set
 * by the level, so the player must keep clicking fast enough to climb. Start builds the skin,
 * music and sprite lists in enum order and applies the equipped skin from PlayerPrefs. Update then
 * compares count with nextLVL each frame to move up or down through six levels and refresh the UI.
 * Passing the top level calls End, which hands off through two delayed Invokes to the final
 * sprites and music. Cash is saved to PlayerPrefs every frame, where Shop reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainScript : MonoBehaviour
{
    /// <summary>
    /// Index i holds the normal image for level i and SpritesNeg holds the clicked one; Start fills
    /// six of each, so lvl indexes them from 0 to 5.
    /// </summary>
    public List<SpriteObj> SpritesPos = new List<SpriteObj>();
    public List<SpriteObj> SpritesNeg = new List<SpriteObj>();
    /// <summary>
    /// Filled in the same order as SKINS, so (int)skin indexes MusicList and SpriteList; reordering
    /// any of these lists or the enum pairs skins with the wrong clip or sprite.
    /// </summary>
    public List<SKINS> SkinsList = new List<SKINS>();

    public List<AudioClip> MusicList = new List<AudioClip>();
    public AudioClip Default;
    public AudioClip German;
    public AudioClip Australian;
    public AudioClip Austrian;
    public AudioClip Prussian;
    public AudioClip DDR;
    public AudioClip Russian1;
    public AudioClip Russian2;
    public AudioClip Soviet;
    public AudioClip Finnish;
    public AudioClip French;
    public AudioClip Bulgarian1;
    public AudioClip Bulgarian2;
    public AudioClip Nazi;
    public AudioClip Egypt;
    public AudioClip English;
    public AudioClip Hungarian;
    public AudioClip Italian;
    public AudioClip Jamaican;
    public AudioClip Japanese;
    public AudioClip Mexican;
    public AudioClip Mongolian;
    public AudioClip Serbian;
    public AudioClip Slav;
    public AudioClip Turkish;
    public AudioClip American;

    public List<SpriteObj> SpriteList = new List<SpriteObj>();
    public SpriteObj SDefault;
    public SpriteObj SGerman;
    public SpriteObj SAustralian;
    public SpriteObj SAustrian;
    public SpriteObj SPrussian;
    public SpriteObj SDDR;
    public SpriteObj SRussian1;
    public SpriteObj SRussian2;
    public SpriteObj SSoviet;
    public SpriteObj SFinnish;
    public SpriteObj SFrench;
    public SpriteObj SBulgarian1;
    public SpriteObj SBulgarian2;
    public SpriteObj SNazi;
    public SpriteObj SEgypt;
    public SpriteObj SEnglish;
    public SpriteObj SHungarian;
    public SpriteObj SItalian;
    public SpriteObj SJamaican;
    public SpriteObj SJapanese;
    public SpriteObj SMexican;
    public SpriteObj SMongolian;
    public SpriteObj SSerbian;
    public SpriteObj SSlav;
    public SpriteObj STurkish;
    public SpriteObj SAmerican;

    public SpriteObj OneIpos;
    public SpriteObj OneIneg;
    public SpriteObj TwoIpos;
    public SpriteObj TwoIneg;
    public SpriteObj ThreeIpos;
    public SpriteObj ThreeIneg;
    public SpriteObj FourIpos;
    public SpriteObj FourIneg;
    public SpriteObj FiveIpos;
    public SpriteObj FiveIneg;
    public SpriteObj SixIpos;
    public SpriteObj SixIneg;
    public SpriteObj EndSprite;
    public SpriteObj EndSprite1;
    public SpriteObj MainBody;
    public SpriteObj Arm1;
    public SpriteObj Arm2;


    /// <summary>
    /// Current level, 0 to 5; shown to the player as lvl + 1.
    /// </summary>
    public int lvl;
    /// <summary>
    /// Count needed to level up; it moves in steps of 50 together with lvl, so it equals 50 * (lvl
    /// + 1).
    /// </summary>
    public int nextLVL = 50;
    /// <summary>
    /// Score that Click raises and CountingMethod drains.
    /// </summary>
    public int count;
    public Text txt;
    public Button btn;

    public AudioSource Background;
    public AudioSource EndMusic;

    public Text iq;
    public float IQ;
    public Text points;
    public Text cash;
    public Text neededCPS;
    public Text cps;
    public Text lvltxt;

    public int Cash;

    void Start()
    {
        // GetInt returns 0 for a missing key, so a first run, or one after Reset, grants and
        // equips DEFAULT.
        if (PlayerPrefs.GetInt("hasPlayed") == 0)
        {
            PlayerPrefs.SetInt("hasPlayed", 1);
            PlayerPrefs.SetInt("boughtDEFAULT", 1);
            PlayerPrefs.SetInt("hasDEFAULT", 1);
        }
        
        SkinsList.Add(SKINS.DEFAULT);
        SkinsList.Add(SKINS.GERMAN);
        SkinsList.Add(SKINS.AUSTRALIAN);
        SkinsList.Add(SKINS.AUSTRIAN);
        SkinsList.Add(SKINS.PRUSSIAN);
        SkinsList.Add(SKINS.DDR);
        SkinsList.Add(SKINS.RUSSIAN1);
        SkinsList.Add(SKINS.RUSSIAN2);
        SkinsList.Add(SKINS.SOVIET);
        SkinsList.Add(SKINS.FINNISH);
        SkinsList.Add(SKINS.FRENCH);
        SkinsList.Add(SKINS.BULGARIAN1);
        SkinsList.Add(SKINS.BULGARIAN2);
        SkinsList.Add(SKINS.NAZI);
        SkinsList.Add(SKINS.EGYPT);
        SkinsList.Add(SKINS.ENGLISH);
        SkinsList.Add(SKINS.HUNGARIAN);
        SkinsList.Add(SKINS.ITALIAN);
        SkinsList.Add(SKINS.JAMAICAN);
        SkinsList.Add(SKINS.JAPANESE);
        SkinsList.Add(SKINS.MEXICAN);
        SkinsList.Add(SKINS.MONGOLIAN);
        SkinsList.Add(SKINS.SERBIAN);
        SkinsList.Add(SKINS.SLAV);
        SkinsList.Add(SKINS.TURKISH);
        SkinsList.Add(SKINS.AMERICAN);

        MusicList.Add(Default);
        MusicList.Add(German);
        MusicList.Add(Australian);
        MusicList.Add(Austrian);
        MusicList.Add(Prussian);
        MusicList.Add(DDR);
        MusicList.Add(Russian1);
        MusicList.Add(Russian2);
        MusicList.Add(Soviet);
        MusicList.Add(Finnish);
        MusicList.Add(French);
        MusicList.Add(Bulgarian1);
        MusicList.Add(Bulgarian2);
        MusicList.Add(Nazi);
        MusicList.Add(Egypt);
        MusicList.Add(English);
        MusicList.Add(Hungarian);
        MusicList.Add(Italian);
        MusicList.Add(Jamaican);
        MusicList.Add(Japanese);
        MusicList.Add(Mexican);
        MusicList.Add(Mongolian);
        MusicList.Add(Serbian);
        MusicList.Add(Slav);
        MusicList.Add(Turkish);
        MusicList.Add(American);

        SpriteList.Add(SDefault);
        SpriteList.Add(SGerman);
        SpriteList.Add(SAustralian);
        SpriteList.Add(SAustrian);
        SpriteList.Add(SPrussian);
        SpriteList.Add(SDDR);
        SpriteList.Add(SRussian1);
        SpriteList.Add(SRussian2);
        SpriteList.Add(SSoviet);
        SpriteList.Add(SFinnish);
        SpriteList.Add(SFrench);
        SpriteList.Add(SBulgarian1);
        SpriteList.Add(SBulgarian2);
        SpriteList.Add(SNazi);
        SpriteList.Add(SEgypt);
        SpriteList.Add(SEnglish);
        SpriteList.Add(SHungarian);
        SpriteList.Add(SItalian);
        SpriteList.Add(SJamaican);
        SpriteList.Add(SJapanese);
        SpriteList.Add(SMexican);
        SpriteList.Add(SMongolian);
        SpriteList.Add(SSerbian);
        SpriteList.Add(SSlav);
        SpriteList.Add(STurkish);
        SpriteList.Add(SAmerican);

        // Both loops run for the life of this object; CountingMethod reads countDuration, which
        // Update sets from lvl.
        StartCoroutine(CountingMethod());
        StartCoroutine(ClicksPerSecond());

        iq.text = "90";
        IQ = 90;

        SpritesPos.Add(OneIpos);
        SpritesNeg.Add(OneIneg);
        SpritesPos.Add(TwoIpos);
        SpritesNeg.Add(TwoIneg);
        SpritesPos.Add(ThreeIpos);
        SpritesNeg.Add(ThreeIneg);
        SpritesPos.Add(FourIpos);
        SpritesNeg.Add(FourIneg);
        SpritesPos.Add(FiveIpos);
        SpritesNeg.Add(FiveIneg);
        SpritesPos.Add(SixIpos);
        SpritesNeg.Add(SixIneg);

        foreach(SpriteObj spr in SpritesPos)
        {
            spr.hideSprite();
        }
        foreach (SpriteObj spr in SpritesNeg)
        {
            spr.hideSprite();
        }

        OneIpos.showSprite();
        EndSprite.hideSprite();
        EndSprite1.hideSprite();
        Arm2.hideSprite();
        Arm1.showSpriteLong();
        MainBody.showSpriteShort();
        EndMusic.Stop();

        Cash = PlayerPrefs.GetInt("Cash");

        // Hides every skin sprite, then shows the one whose "has" key is 1 and takes its music;
        // Shop.Equip keeps at most one such key, and if several were set the last in enum order
        // would win.
        foreach (SKINS s in SkinsList)
        {
            SpriteList[(int)s].hideSprite();
            if (PlayerPrefs.GetInt("has" + s.ToString()) == 1)
            {
                SpriteList[(int)s].showSpriteVeryShort();
                Background.clip = MusicList[(int)s];
            }
        }
    }
    /// <summary>
    /// Set once by End; it stops the music restart in Update and blocks the level drop.
    /// </summary>
    public bool hasended;

    void Update()
    {
        // Restarting whenever the clip stops makes the background music loop.
        if (!Background.isPlaying && !hasended)
        {
            Background.Play();
        }

        // At lvl 0 nextLVL is 50, so count 50 moves to lvl 1 with nextLVL 100; at lvl 5 nextLVL is
        // 300, and reaching it ends the game instead of raising the level.
        if (count >= nextLVL)
        {
            if (lvl == 5)
            {
                // Called on every frame that count stays at 300 or more; the hasended guard in End
                // makes repeats do nothing.
                End();
                return;
            }
            else
            {
                nextLVL += 50;
                SpritesPos[lvl].hideSprite();
                SpritesNeg[lvl].hideSprite();
                lvl += 1;
                SpritesPos[lvl].showSprite();
            }   
        }
        // No drop back once the ending has started: the drain keeps running through it.
        else if(!hasended && (count <= nextLVL -51))
        {
            // The threshold nextLVL - 51 sits one below the previous step: at lvl 1 (nextLVL 100),
            // count 49 drops to lvl 0 with count 48 and nextLVL 50. At lvl 0 it would need count
            // -1, which the drain never produces, so lvl stays at 0 or above.
            SpritesPos[lvl].hideSprite();
            SpritesNeg[lvl].hideSprite();
            lvl -= 1;
            count -= 1;
            nextLVL -= 50;
            SpritesPos[lvl].showSprite();
        }

        points.text = count.ToString();
        lvltxt.text = (lvl+1).ToString();
        // Clicks per second needed to match the drain: 0.5 s per point gives 2.
        neededCPS.text = (1.0f / countDuration).ToString();
        cash.text = Cash.ToString();

        // Saved every frame so Shop and the next session see the current cash.
        PlayerPrefs.SetInt("Cash", Cash);
       
        // Lvl 5 has no case, so it keeps lvl 4's 0.1 s, a drain of 10 points per second.
        switch (lvl)
        {
            case 0:     
                countDuration = 0.5f;
                break;
            case 1:
                countDuration = 0.4f;
                break;
            case 2:
                countDuration = 0.3f;
                break;
            case 3:
                countDuration = 0.2f;
                break;
            case 4:
                countDuration = 0.1f;
                break;
        }
    }
    public int clickcount;
    /// <summary>
    /// Adds one point, one cash and one click, raises IQ by 0.02 and shows the pressed sprites,
    /// then schedules resetClick to restore them 0.1 s later.
    /// </summary>
    public void Click()
    {
        count += 1;
        clickcount += 1;
        Cash += 1;
        IQ += 0.02f;
        iq.text = IQ.ToString();

        Arm1.hideSprite();
        Arm2.showSpriteLong();
        SpritesPos[lvl].hideSprite();
        SpritesNeg[lvl].showSprite();

        Invoke("resetClick", 0.1f);
    }
    public void resetClick()
    {
        SpritesPos[lvl].showSprite();
        SpritesNeg[lvl].hideSprite();
        Arm1.showSpriteLong();
        Arm2.hideSprite();
    }

    public float countDuration;

    /// <summary>
    /// Drains one point every countDuration seconds and skips when count is 0, so this loop never
    /// takes count below 0.
    /// </summary>
    public IEnumerator CountingMethod()
    {
        while (true)
        {
            if(count > 0)
            {
                count -= 1;
            }

            yield return new WaitForSeconds(countDuration);
        }
    }
    /// <summary>
    /// Shows the clicks made in the last second, then clears the counter that Click raises.
    /// </summary>
    public IEnumerator ClicksPerSecond()
    {
        while (true)
        {
            cps.text = clickcount.ToString();
            clickcount = 0;
            yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// Runs only once; later calls return at once.
    /// </summary>
    public void End()
    {
        if (!hasended)
        {    
            hasended = true;
        }
        else
        {
            return;
        }
        // Stays stopped, because Update skips the restart once hasended is set.
        Background.Stop();
        txt.text = string.Empty;
        btn.interactable = false;
        IQ = 0;
        iq.text = IQ.ToString();
        // The ending plays in steps: finalChange after 5 s, then stop 5 s after that.
        Invoke("finalChange", 5);
    }
    public void finalChange()
    {
        // Index 5 is the top level, the only one from which End is reached.
        SpritesNeg[5].hideSprite();
        SpritesPos[5].hideSprite();
        MainBody.hideSprite();
        Arm1.hideSprite();
        Arm2.hideSprite();
        EndSprite1.showSprite();
        Invoke("stop", 5);
    }
    public void stop()
    {
        EndSprite1.hideSprite();
        EndSprite.showSprite();
        txt.text = "why";
        EndMusic.Play();
    }
    /// <summary>
    /// Clears cash and every skin's bought and has keys, and sets hasPlayed to 0 so the next Start
    /// grants DEFAULT again, then quits.
    /// </summary>
    public void Reset()
    {
        Cash = 0;
        PlayerPrefs.SetInt("hasPlayed", 0);
        PlayerPrefs.SetInt("Cash", 0);
        foreach (SKINS s in SkinsList)
        {
            PlayerPrefs.SetInt("has" + s.ToString(), 0);
            PlayerPrefs.SetInt("bought" + s.ToString(), 0);
        }
        Application.Quit();
    }
}
