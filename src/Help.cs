/*
 * Drives an on-screen hint hand. Public methods store where and how to animate, then schedule a
 * parameterless private routine by name with Invoke. Each routine reschedules itself, so the hint
 * loops until StopHelp cancels the pending calls and tweens. The hand is the first child and shows
 * only while animating, while the tweens move and scale this object itself.
 */
using UnityEngine;

public class Help : MonoBehaviour
{
    public bool isShowingHelp = false;

    GameObject helpHand;
    Vector3 helpStartPos;
    Vector3 helpEndPos;
    bool isLocal;
    Vector3 position;
    float t;
    int helpHandAnimation;
    Coroutine blinkAnimation;

    void Awake()
    {
        // Needs the hand to be the first child; it starts hidden.
        helpHand = transform.GetChild(0).gameObject;
        helpHand.SetActive(false);
    }

    public void ShowHelp(float delay)
    {
        isShowingHelp = true;
        // Replays the drag hint with the start, end and isLocal left from the last call.
        Invoke("ShowHelp", delay);
    }

    public void ShowHelp(Transform from, Transform to, Vector3 fromOffset, Vector3 toOffset)
    {
        Vector3 sPos = from.position + fromOffset;
        Vector3 ePos = to.position + toOffset;
        // The end keeps the target's own z, so a z in toOffset is dropped.
        ePos.z = to.position.z;
        ShowHelp(sPos, ePos, 1, false);
    }

    public void ShowHelp(Vector3 startPos, Vector3 endPos, float delay)
    {
        isLocal = false;
        isShowingHelp = true;
        helpStartPos = startPos;
        helpEndPos = endPos;
        Invoke("ShowHelp", delay);
    }

    public void ShowHelp(Vector3 startPos, Vector3 endPos, float delay, bool _isLocal)
    {
        isLocal = _isLocal;
        isShowingHelp = true;
        helpStartPos = startPos;
        helpEndPos = endPos;
        Invoke("ShowHelp", delay);
    }

    void ShowHelp()
    {
        if (isLocal)
            transform.localPosition = helpStartPos;
        else
            transform.position = helpStartPos;

        helpHand.SetActive(true);

        // One cycle: pop from 1.2 to 1 in 0.25 s, then move to the end for 1 s after 0.15 s. At
        // 1.15 s, once the move ends, it presses down to 0.9; 0.4 s later it hides and starts
        // again after 2 s.
        helpHandAnimation = LeanTween.scale(gameObject, Vector3.one, 0.25f).setFrom(new Vector3(1.2f, 1.2f, 1.2f)).setEaseInBack().setOnComplete(() =>
        {
            if (isLocal)
                LeanTween.moveLocal(gameObject, helpEndPos, 1).setDelay(0.15f);
            else
                LeanTween.move(gameObject, helpEndPos, 1).setDelay(0.15f);

            LeanTween.scale(gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.3f).setDelay(1.15f).setEaseOutBounce().setOnComplete(() =>
            {
                LeanTween.delayedCall(gameObject, 0.4f, () =>
                {
                    helpHand.SetActive(false);
                    Invoke("ShowHelp", 2);
                });
            });
        }).id;
    }

    public void ShowBlinkHelp(float delay)
    {
        isShowingHelp = true;
        Invoke("ShowBlinkHelp", delay);
    }

    void ShowBlinkHelp()
    {
        LTSeq seq = LeanTween.sequence(true);
        // Sequence times add up: the hand shows at 0.1 s, hides at 0.3, shows at 0.5 and hides at
        // 0.7; the whole blink repeats every 3 s.
        seq.append(LeanTween.delayedCall(0.1f, () => helpHand.SetActive(true)));
        seq.append(LeanTween.delayedCall(0.2f, () => helpHand.SetActive(false)));
        seq.append(LeanTween.delayedCall(0.2f, () => helpHand.SetActive(true)));
        seq.append(LeanTween.delayedCall(0.2f, () => helpHand.SetActive(false)));

        Invoke("ShowBlinkHelp", 3);
    }

    public void ShowBackNForthHelp(Vector3 pos, float delay, float tweenTime)
    {
        isShowingHelp = true;
        position = pos;
        t = tweenTime;
        Invoke("ShowBackNForthHelp", delay);
    }

    void ShowBackNForthHelp()
    {
        helpHand.SetActive(true);

        // Goes to position and back from wherever the object stands, then hides and repeats after
        // 2 s.
        LeanTween.moveLocal(gameObject, position, t).setLoopPingPong(2).setOnComplete(() =>
        {
            LeanTween.delayedCall(gameObject, 0.4f, () =>
            {
                helpHand.SetActive(false);
                Invoke("ShowBackNForthHelp", 2);
            });
        });
    }

    public void StopHelp()
    {
        // Cancelling all three names ends whichever loop is running, since each one reschedules
        // itself through Invoke.
        LeanTween.cancel(helpHand);
        LeanTween.cancel(gameObject);
        CancelInvoke("ShowHelp");
        CancelInvoke("ShowBlinkHelp");
        CancelInvoke("ShowBackNForthHelp");
        helpHand.SetActive(false);
        isShowingHelp = false;
    }
}
