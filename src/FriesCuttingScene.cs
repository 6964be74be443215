/*
 * Runs the fries cutting step: the player drags a potato onto the chopping board. Then knife hits
 * on dotted cut lines slice the potato into five pieces, and cut the resulting block into three
 * fries. Drag callbacks from Item objects drive the flow, and the doneCuttingPotato flag picks
 * which cutting path a knife hit takes. potato, dottedLinesOfPotato and potatoSliceNum are shared
 * state. They first point at the board potato and are later re-pointed at the cut block, so the
 * slice helpers work on whichever is current. After the last fry is placed, the next button to the
 * frying scene appears.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FriesCuttingScene : MonoBehaviour
{

    public Item knife;

    public GameObject potatoOnBoardPrefab;
    public Transform slicedPotato;

    public GameObject cuttedPotatoPrefab;
    public GameObject friesPrefab;

    public GameObject plate;
    public Help help;
    public List<Item> potatoes = new List<Item>();
    public GameObject choppingBoard;

    public AudioClip itemPickSound;
    public AudioClip itemDropSound;
    public AudioClip cutSound;

    /// <summary>
    /// Spawned copy of the board potato; potato and dottedLinesOfPotato point into it until
    /// SetUpFriesToCut re-points them at the cut block.
    /// </summary>
    GameObject potatoOnBoard;
    Transform potato;
    Transform dottedLinesOfPotato;
    Transform fries;
    /// <summary>
    /// 1-based index of the piece about to be cut; child potatoSliceNum - 1 of potato is that
    /// piece.
    /// </summary>
    int potatoSliceNum;

    Item selectedItem;

    bool showHelp = true;
    /// <summary>
    /// False while slicing the potato, true once all five slices are done; routes knife hits to
    /// CutPotato or CutFries.
    /// </summary>
    bool doneCuttingPotato;

    int helpHandAnimation;
    bool canAnimateKnife;

    Sfx sfx;

    public SettingsButton settingsButton;

    AdsManager adsManager;

    void Start()
    {
        sfx = GameObject.Find("Sfx").GetComponent<Sfx>();

        // The help hand runs from just below-left of the third potato straight down, at the same
        // x, to the board's height.
        Vector3 startPos = potatoes[2].transform.position - new Vector3(0.5f, 0.5f, 0);
        Vector3 endPos = choppingBoard.transform.position;
        endPos = new Vector3(startPos.x, endPos.y, endPos.z);
        help.ShowHelp(startPos, endPos, 1);

        if (GameObject.Find("AdsManager"))
        {
            adsManager = GameObject.Find("AdsManager").GetComponent<AdsManager>();
            adsManager.ShowAdmobInterstitial();
        }
    }

    public void SetSelectedItem(Item item)
    {
        selectedItem = item;
        help.StopHelp();
        LeanTween.cancel(knife.gameObject);
        CancelInvoke("AnimateKnife");
        sfx.PlaySoundEffect(itemPickSound);
    }

    public void ItemReleased(Item item)
    {
        // showHelp stays true until a potato reaches the board, so an early drop restarts the hint
        // after 1 second; afterwards only the knife pulse is restarted.
        if (showHelp)
            help.ShowHelp(1);
        else
        {
            if (canAnimateKnife)
                InvokeRepeating("AnimateKnife", 2f, 2f);
        }
        sfx.PlaySoundEffect(itemDropSound);
    }

    public void ItemOnTriggerEnter(GameObject interactWith)
    {
        if (selectedItem.name.Contains("Potato") && interactWith.name.Equals("Chopping Board"))
        {
            doneCuttingPotato = false;
            showHelp = false;
            AddPotatoOnBoard();
            canAnimateKnife = true;
        }
        else if (selectedItem.name.Contains("Knife"))
        {
            canAnimateKnife = false;
            // Destroy is deferred to the end of the frame, so interactWith.transform below is
            // still valid; removing the hit dotted line lets the next one become child 0 for
            // SetUpNextSliceToCut.
            Destroy(interactWith);
            knife.EnableDrag(false);
            if (!doneCuttingPotato)
                CutPotato(interactWith.transform);
            else
                CutFries(interactWith.transform);
        }
    }

    void AddPotatoOnBoard()
    {
        // Copies the hidden template and parents it beside it with worldPositionStays false, so
        // the template's local position carries over.
        potatoOnBoard = Instantiate(potatoOnBoardPrefab, potatoOnBoardPrefab.transform.localPosition, Quaternion.identity);
        potatoOnBoard.transform.SetParent(potatoOnBoardPrefab.transform.parent, false);
        potatoOnBoard.SetActive(true);

        potato = potatoOnBoard.transform.Find("Potato");
        dottedLinesOfPotato = potatoOnBoard.transform.Find("Dotted Lines");

        iTween.ScaleTo(potatoOnBoard, iTween.Hash(
            "scale", Vector3.one,
            "time", 0.25f,
            "easetype", iTween.EaseType.easeOutBack,
            "islocal", true));

        // Grows the first dotted line to full height once the potato has popped in.
        iTween.ScaleTo(dottedLinesOfPotato.GetChild(0).gameObject, iTween.Hash(
            "delay", 0.35f,
            "y", 1,
            "time", 0.35f,
            "easetype", iTween.EaseType.linear,
            "islocal", true));

        // Animate knife
        InvokeRepeating("AnimateKnife", 2f, 2f);

        knife.canDrag = true;
        // The dragged potato is consumed and every potato stays locked until the fries are done.
        Destroy(selectedItem.gameObject);
        foreach (Item i in potatoes)
            i.EnableDrag(false);

        potatoSliceNum = 1;
    }

    void CutPotato(Transform dottedLine)
    {
        // Inserting the knife at sibling index potatoSliceNum draws it above the first
        // potatoSliceNum children of the potato and below the rest.
        knife.transform.SetParent(potato);
        knife.transform.SetSiblingIndex(potatoSliceNum);

        knife.transform.localPosition = new Vector2(dottedLine.localPosition.x + 48, dottedLine.localPosition.y - 64);
        LeanTween.moveLocalY(knife.gameObject, knife.transform.localPosition.y + 50, 0.25f);
        LeanTween.rotateZ(knife.gameObject, -8, 0.25f);

        LeanTween.rotateZ(knife.gameObject, 38, 0.7f).setDelay(0.35f);
        // pos is read before the lift tween has moved anything, so the stroke ends at the dotted
        // line plus (62, -141): 48 + 14 across and -64 - 77 down.
        Vector3 pos = new Vector3(knife.transform.localPosition.x + 14, knife.transform.localPosition.y - 77f, 0);
        LeanTween.moveLocal(knife.gameObject, pos, 0.7f).setDelay(0.35f);

        sfx.PlaySoundEffect(cutSound, 0.95f);
        // The piece starts moving after 1 second, while the knife is mid-stroke.
        CutSlice(1f);
    }

    void CutSlice(float delay)
    {
        knife.EnableDrag(false);

        Transform slicedPotatoSlice = slicedPotato.GetChild(potatoSliceNum - 1);
        GameObject potatoSlice = potato.GetChild(potatoSliceNum - 1).gameObject;

        LeanTween.move(potatoSlice, slicedPotatoSlice.position, 0.75f).setDelay(delay);
        // The swap runs when the 0.25 s scale finishes, before the 0.75 s move ends; the next
        // slice is set up at 0.17 s, just after the knife reset at 0.15 s.
        LeanTween.scale(potatoSlice, new Vector2(0.95f, 0.95f), 0.25f).setDelay(delay).setOnComplete(() =>
        {
            potatoSlice.SetActive(false);
            slicedPotatoSlice.gameObject.SetActive(true);
            LeanTween.delayedCall(0.15f, knife.Reset);
            LeanTween.delayedCall(0.17f, SetUpNextSliceToCut);
            LeanTween.delayedCall(0.15f, () => { knife.EnableDrag(true); });
        });
    }

    public void SetUpNextSliceToCut()
    {
        potatoSliceNum++;
        // Cuts 1 to 4 each follow a knife stroke and grow the next dotted line. At 5 the remaining
        // piece moves with no stroke, and its CutSlice completion calls back here with 6, which
        // starts the fries stage. So four dotted lines give five pieces.
        if (potatoSliceNum <= 4)
            LeanTween.scaleY(dottedLinesOfPotato.GetChild(0).gameObject, 1, 0.35f);
        else if (potatoSliceNum == 5)
        {
            doneCuttingPotato = true;
            CutSlice(0);
        }
        else
            SetUpFriesToCut();
    }

    void SetUpFriesToCut()
    {
        for (int i = 0; i < slicedPotato.childCount; i++)
            slicedPotato.GetChild(i).gameObject.SetActive(false);

        fries = Instantiate(friesPrefab).transform;
        fries.SetParent(friesPrefab.transform.parent, false);
        fries.gameObject.SetActive(true);

        GameObject cuttedPotatoInstance = Instantiate(cuttedPotatoPrefab, cuttedPotatoPrefab.transform.position, Quaternion.identity);
        // SetParent keeps world position here, so ResetRectTransform stretches the block to its
        // parent's anchors and restores scale 1.
        cuttedPotatoInstance.transform.SetParent(cuttedPotatoPrefab.transform.parent);
        cuttedPotatoInstance.SetActive(true);
        ResetRectTransform(cuttedPotatoInstance.GetComponent<RectTransform>());

        // Re-pointing these makes CutFries and SetUpNextFriesSliceToCut work on the block's
        // children; doneCuttingPotato is already true, so knife hits now go to CutFries.
        potato = cuttedPotatoInstance.transform.Find("Potato");
        dottedLinesOfPotato = cuttedPotatoInstance.transform.Find("Dotted Lines");

        LeanTween.scale(potato.gameObject, new Vector2(0.8f, 0.8f), 0.65f);
        LeanTween.moveLocal(potato.gameObject, new Vector2(-11, 31f), 0.65f).setOnComplete(() =>
        {
            // Apply animation to dotted line
            LeanTween.scaleY(dottedLinesOfPotato.GetChild(0).gameObject, 1, 0.35f);

            // Reset knife
            LeanTween.delayedCall(0.15f, knife.Reset);
        });

        potatoSliceNum = 1;
    }

    void CutFries(Transform dottedLine)
    {
        // Same knife placement and stroke as CutPotato, but here the piece swap waits for the
        // stroke to finish, 0.35 + 0.7 s.
        knife.transform.SetParent(potato);
        knife.transform.SetSiblingIndex(potatoSliceNum);

        knife.transform.localPosition = new Vector2(dottedLine.localPosition.x + 48, dottedLine.localPosition.y - 64);
        LeanTween.moveLocalY(knife.gameObject, knife.transform.localPosition.y + 50, 0.25f);
        LeanTween.rotateZ(knife.gameObject, -8, 0.25f);

        LeanTween.rotateZ(knife.gameObject, 38, 0.7f).setDelay(0.35f);
        Vector3 pos = new Vector3(knife.transform.localPosition.x + 14, knife.transform.localPosition.y - 77f, 0);
        LeanTween.moveLocal(knife.gameObject, pos, 0.7f).setDelay(0.35f).setOnComplete(() =>
        {
            CutFriesSlice();
            LeanTween.delayedCall(0.15f, knife.Reset);
            LeanTween.delayedCall(0.17f, SetUpNextFriesSliceToCut);
            LeanTween.delayedCall(0.15f, () => { knife.EnableDrag(true); });
        });
        sfx.PlaySoundEffect(cutSound, 0.95f);
    }

    void CutFriesSlice()
    {
        // One index picks both the block piece to hide and the fry to show, so both prefabs need
        // their children in matching order.
        GameObject potatoSlice = potato.GetChild(potatoSliceNum - 1).gameObject;
        potatoSlice.SetActive(false);

        GameObject friesSlice = fries.GetChild(potatoSliceNum - 1).gameObject;
        friesSlice.SetActive(true);
    }

    public void SetUpNextFriesSliceToCut()
    {
        potatoSliceNum++;
        // Two strokes give three fries: at 2 the next line grows; at 3 the last piece swaps with
        // no stroke, and the fries shrink to 0.52 and move to (-142, 203). Any later call does
        // nothing.
        if (potatoSliceNum <= 2)
            LeanTween.scaleY(dottedLinesOfPotato.GetChild(0).gameObject, 1, 0.35f);
        else if (potatoSliceNum == 3)
        {
            knife.EnableDrag(false);
            LeanTween.delayedCall(0.1f, CutFriesSlice);
            LeanTween.scale(fries.gameObject, new Vector3(0.52f, 0.52f, 0.52f), 0.7f).setDelay(0.2f);
            LeanTween.moveLocal(fries.gameObject, new Vector3(-142, 203f, 0f), 0.7f).setDelay(0.2f).setOnComplete(() =>
            {
                LeanTween.delayedCall(0.25f, knife.Reset);
                settingsButton.ShowNextButton("FriesFryScene", true);
                // Potatoes are unlocked only here, after the last fry is placed.
                foreach (Item i in potatoes)
                    i.EnableDrag(true);
            });
        }
        else
            return;
    }

    void ResetRectTransform(RectTransform rectTransform)
    {
        // Zero offsets make the rect fill its anchor area exactly.
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.localScale = Vector2.one;
    }

    public void AnimateKnife()
    {
        // A short pulse to 1.2 and back; AddPotatoOnBoard and ItemReleased repeat it every 2 s
        // until SetSelectedItem cancels it.
        LeanTween.scale(knife.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.15f).setLoopPingPong().setRepeat(4);
    }
}
