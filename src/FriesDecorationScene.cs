/*
 * Sets up the fries decoration step. The next button to the selection scene is shown at once, and
 * choosing a box sub-item swaps the box back sprite. On next, the fries object is kept across the
 * scene change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using LitJson;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class FriesDecorationScene : MonoBehaviour
{

    public GameObject fries;

    public DecorationItem boxItem;
    public Image boxBack;

    JsonData itemsData;
    DecorationItem selectedItem;

    Sfx sfx;

    public SettingsButton settingsButton;

    AdsManager adsManager;

    void Start()
    {
        sfx = GameObject.Find("Sfx").GetComponent<Sfx>();
        settingsButton.ShowNextButton("SelectionScene", false);

        boxItem.additionalEvent.AddListener(() =>
        {
            ApplySubItem(boxItem.selectedSubItemNum);
        });

        if (GameObject.Find("AdsManager"))
        {
            adsManager = GameObject.Find("AdsManager").GetComponent<AdsManager>();
            adsManager.ShowFBInterstitial();
        }
    }

    void SetupGridItemsData()
    {
        itemsData = JsonMapper.ToObject(File.ReadAllText(Application.dataPath + "/Resources/GameImages/FriesDecorationScene/ItemsData.json"));

        for (int i = 0; i < itemsData.Count; i++)
        {

        }
    }

    public void ApplySubItem(int num)
    {
        // Sprites are named by sub-item number plus " back" under a Resources folder;
        // Resources.Load returns null when none matches.
        Sprite sprite = Resources.Load<Sprite>("GameImages/FriesDecorationScene/FriesBox/Images/" + num + " back");
        boxBack.sprite = sprite;
    }

    public void OnNextClick()
    {
        // DontDestroyOnLoad only applies to root objects, so the fries are detached first.
        fries.transform.SetParent(null);
        fries.name = "Final Fries";
        DontDestroyOnLoad(fries);
    }
}
