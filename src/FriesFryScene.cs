/*
 * Runs the frying step as a power-button flow. The first press starts the machine, enables
 * dragging the fries and points a hint at the machine. Dropping the fries on the machine starts a
 * 7.5 s fry, after which the re-enabled button turns the machine off and shows the next button to
 * the decoration scene. The button's listener is swapped from PowerButtonClicked to
 * TurnOffMachine, so one button does both jobs. Disabling it between steps keeps them in order.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FriesFryScene : MonoBehaviour
{
    public GameObject fries;

    public GameObject machine;
    public GameObject friesInMachine;

    public RectTransform machineLights;
    public Sprite[] machineLightsSprites;

    public Transform oilBubbles;
    public Sprite[] oilBubbleSprites;

    public Button powerButton;

    public Help help;

    public AudioClip switchSound;
    public AudioClip stoveSound;
    public AudioClip frySound;

    Item selectedItem;
    int helpHandAnimation;

    bool showHelp = true;

    Sfx sfx;

    public SettingsButton settingsButton;

    AdsManager adsManager;

    void Start()
    {
        sfx = GameObject.Find("Sfx").GetComponent<Sfx>();
        help.transform.position = powerButton.transform.position - new Vector3(0.35f, 0.25f, 0);
        help.ShowBlinkHelp(0.25f);

        // Add listener
        powerButton.onClick.AddListener(() =>
         {
             PowerButtonClicked();
         });

        if (GameObject.Find("AdsManager"))
        {
            adsManager = GameObject.Find("AdsManager").GetComponent<AdsManager>();
            adsManager.ShowChartboost(false);
        }
    }

    void PlayOilBubbleAnimation()
    {
        // random time for the bubble popping.
        foreach (Transform bubble in oilBubbles)
        {
            // Each bubble appears 0.4 to 1.3 s after the fries drop, so they don't all pop at
            // once.
            float rand = Random.Range(0.1f, 1f) + 0.3f;
            LeanTween.delayedCall(rand, () =>
            {
                bubble.gameObject.SetActive(true);
                bubble.GetComponent<Animator>().SetBool("Play", true);
            });
        }
    }

    #region Dragging and Dropping items

    public void SetSelectedItem(Item item)
    {
        selectedItem = item;
        help.StopHelp();
    }

    public void ItemReleased(Item item)
    {
        // Until the fries reach the machine, a drop elsewhere restarts the hint after 1 second.
        if (showHelp)
            help.ShowHelp(1);
    }

    public void ItemOnTriggerEnter(GameObject interactWith)
    {
        if (interactWith.name.Contains("Machine"))
        {
            showHelp = false;
            selectedItem.EnableDrag(false);
            selectedItem.gameObject.SetActive(false);

            friesInMachine.SetActive(true);
            PlayOilBubbleAnimation();
            foreach (Transform ft in friesInMachine.transform)
            {
                RectTransform rt = ft.GetChild(0).GetComponent<RectTransform>();
                // The fry overlays fade in over 7 s, finishing just before DoneFrying at 7.5 s.
                LeanTween.alpha(rt, 1, 7);
            }

            // Play Sound effects
            sfx.StopSoundEffect();
            sfx.PlaySoundEffectFade(frySound, 0f, 1, 1, true);

            // Tied to this object, so LeanTween.cancel on it would also drop the call.
            LeanTween.delayedCall(gameObject, 7.5f, DoneFrying);
        }
    }

    #endregion

    public void PowerButtonClicked()
    {
        // Play sounds
        sfx.PlaySoundEffect(switchSound);
        sfx.PlaySoundEffectFade(stoveSound, 0, 1, 2, true);

        // Disabling the Button component blocks clicks until DoneFrying re-enables it, so the
        // machine can't be switched off before the fries are done.
        powerButton.enabled = false;

        // Animate start up lights
        LeanTween.play(machineLights, machineLightsSprites).setLoopOnce();
        help.StopHelp();

        fries.GetComponent<Item>().EnableDrag(true);

        // help
        Vector3 startPos = fries.transform.position - new Vector3(0.5f, 0.5f, 0);
        Vector3 endPos = machine.transform.position - new Vector3(0.5f, 0, 0);
        help.ShowHelp(startPos, endPos, 1.5f);

        // turn off machine
        powerButton.onClick.RemoveAllListeners();
        powerButton.onClick.AddListener(() =>
        {
            TurnOffMachine();
        });
    }

    void DoneFrying()
    {
        help.transform.position = powerButton.transform.position - new Vector3(0.35f, 0.25f, 0);
        help.ShowBlinkHelp(0.25f);
        powerButton.enabled = true;
    }

    public void TurnOffMachine()
    {
        // Play sounds
        sfx.StopSoundEffect();
        sfx.PlaySoundEffect(switchSound);
        sfx.PlaySoundEffectFade(frySound, 1, 0, 2, false);

        powerButton.enabled = false;

        help.StopHelp();

        // Fade out oil bubbles
        foreach (RectTransform rt in oilBubbles.GetComponentsInChildren<RectTransform>())
        {
            LeanTween.alpha(rt, 0, 2);
        }

        // Reverses the array in place so the light frames play backward for shutdown.
        System.Array.Reverse(machineLightsSprites);
        LeanTween.play(machineLights, machineLightsSprites).setLoopOnce().setOnComplete(() =>
        {
            settingsButton.ShowNextButton("FriesDecorationScene", true);
        });
    }
}
