/*
 * Lets the player buy and equip skins with the Cash that MainScript stores in PlayerPrefs. Select
 * picks a skin by index and enables either Buy or Equip from its "bought" key. Buy spends 2000 and
 * marks the skin bought, and Equip makes it the only skin with a "has" key of 1, which MainScript
 * reads at its next Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Shop : MonoBehaviour
{
    public Button buybtn;
    public Button equipbtn;

    public SKINS selSkin;

    public List<SKINS> SkinsList = new List<SKINS>();

    public Text cash;
    // Start is called before the first frame update
    void Start()
    {
        // Both stay disabled until Select picks a skin.
        buybtn.interactable = false;
        equipbtn.interactable = false;

        // Same order as SKINS, so a list index equals the enum value and Select's ID is that
        // value.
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
    }
    private void Update()
    {
        // Reads the stored value each frame, so purchases and Cheat show at once.
        cash.text = PlayerPrefs.GetInt("Cash").ToString();
    }
    public void Select(int ID)
    {
        selSkin = SkinsList[ID];
        // Concatenating the enum gives its name, as in "boughtDEFAULT"; a stored value other than
        // 0 or 1 leaves both buttons as they were.
        if (PlayerPrefs.GetInt("bought" + selSkin) == 1)
        {
            buybtn.interactable = false;
            equipbtn.interactable = true;
        }
        else if (PlayerPrefs.GetInt("bought" + selSkin) == 0)
        {
            buybtn.interactable = true;
            equipbtn.interactable = false;
        }
    }

    public void Equip()
    {
        foreach (SKINS s in SkinsList)
        {
            // Clearing every key first keeps at most one skin equipped.
            PlayerPrefs.SetInt("has" + s, 0);
        }
        PlayerPrefs.SetInt("has" + selSkin.ToString(), 1);
    }
    public void Buy()
    {
        // Each skin costs 2000; with less stored cash nothing changes.
        if (PlayerPrefs.GetInt("Cash") >= 2000)
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 2000);
            PlayerPrefs.SetInt("bought" + selSkin.ToString(), 1);
            buybtn.interactable = false;
            equipbtn.interactable = true;
        }
        else
        {
            return;
        }
    }
    public void Cheat()
    {
        // Adds 2000 to the stored cash, the price of one skin.
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 2000);
        cash.text = PlayerPrefs.GetInt("Cash").ToString();
    }
}
