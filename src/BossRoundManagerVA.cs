/*
 * Runs a sequence of three rounds, Signature, Stamp and Folder, followed by Done. It works by
 * setting Animator parameters on the order icons, the boss, a speech bubble and a cabinet, and by
 * assigning wanted items to workers. Start freezes the player and begins the Signature round.
 * PlayerInventoryVA moves theCurrentRound forward when the right item is presented, and its
 * StartNewRound calls StartNewRound here for the later rounds. ShowInstructions and
 * HideInstructions bracket a speech phase, and CloseCabinet records the level as beaten in
 * GameManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossRoundManagerVA : MonoBehaviour
{
    public float instructionsDelaySeconds;
    public bool hasFinishedOrderDisplayOnce = true;
    public Animator SignatureAnimator;
    public Animator StampAnimator;
    public Animator FolderAnimator;
    public Animator SpeechBubble;
    public Animator BossSpeaking;
    public Animator BossCabinet;
    public PlayerController Player;
    public PlayerInventoryVA PlayerInventory;
    public CurrentRound theCurrentRound;
    /// <summary>
    /// Set when ShowInstructions starts and cleared only by HideInstructions, so any show requested
    /// in between is ignored.
    /// </summary>
    public bool isDisplayingInstructions;

    public List<WorkerVA> workers = new List<WorkerVA>();

    /// <summary>
    /// The values 1 to 3 are also written to the BossSpeaking animator's Round integer.
    /// </summary>
    public enum CurrentRound
    {
        Signature = 1,
        Stamp = 2,
        Folder = 3,
        Done = 4
    }

    // Start is called before the first frame update
    void Start()
    {
        theCurrentRound = CurrentRound.Signature;

        Player.SetControlsEnabled(false);
        
        // Makes each animator keep its parameters and state while its object is disabled, so order
        // progress is not lost on deactivation.
        SignatureAnimator.keepAnimatorControllerStateOnDisable = true;
        StampAnimator.keepAnimatorControllerStateOnDisable = true;
        FolderAnimator.keepAnimatorControllerStateOnDisable = true;
        SpeechBubble.keepAnimatorControllerStateOnDisable = true;
        BossSpeaking.keepAnimatorControllerStateOnDisable = true;
        BossCabinet.keepAnimatorControllerStateOnDisable = true;

        StartNewRound();
    }

    public void EnablePlayerMovement()
    {
        PlayerInventory.ShowCircleContainer();
        Player.SetControlsEnabled(true);
    }

    public void DisablePlayerMovement()
    {
        Player.SetControlsEnabled(false);
        PlayerInventory.HideCircleContainer();
    }

    public void DisplayOrders()
    {
        // Only Signature fires the initial DisplayOrders triggers. Each later round marks the
        // previous item done: entering Stamp sets HasSignature, entering Folder sets HasStamp, and
        // entering Done sets HasFolder.
        switch (theCurrentRound)
        {
            case CurrentRound.Signature:
                SignatureAnimator.SetTrigger("DisplayOrders");
                StampAnimator.SetTrigger("DisplayOrders");
                FolderAnimator.SetTrigger("DisplayOrders");
                break;

            case CurrentRound.Stamp:
                SignatureAnimator.SetBool("HasSignature", true);
                break;

            case CurrentRound.Folder:
                StampAnimator.SetBool("HasStamp", true);
                break;

            case CurrentRound.Done:
                FolderAnimator.SetBool("HasFolder", true);
                break;

            default:
                break;
        }
    }

    public void HasAllItems()
    {
        SignatureAnimator.SetBool("OrdersCompleted", true);
        StampAnimator.SetBool("OrdersCompleted", true);
        FolderAnimator.SetBool("OrdersCompleted", true);
    }

    public void CloseCabinet()
    {
        GameManager.Instance.HasBeatVALevel = true;
        BossCabinet.SetBool("LevelDone", true);
    }

    /// <summary>
    /// The player is frozen at once, but the boss and speech bubble appear only after
    /// instructionsDelaySeconds.
    /// </summary>
    public IEnumerator ShowInstructions()
    {
        if (!isDisplayingInstructions)
        {
            isDisplayingInstructions = true;
            Player.SetControlsEnabled(false);
            yield return new WaitForSeconds(instructionsDelaySeconds);
            BossSpeaking.SetBool("isSpeaking", true);
            SpeechBubble.SetBool("ShowSpeechBubble", true);
        }
    }

    public void HideInstructions()
    {
        SpeechBubble.SetBool("ShowSpeechBubble", false);
        BossSpeaking.SetBool("isSpeaking", false);
        // Returns the held item to None and shows the form sprite, so each task starts
        // empty-handed.
        PlayerInventory.ResetInventoryItem();
        EnablePlayerMovement();
        isDisplayingInstructions = false;
    }

    public void ListeningToBoss()
    {
        Player.SetControlsEnabled(false);
    }

    public void RepeatOrders()
    {
        StartCoroutine(ShowInstructions());
        // On Done the Round parameter is left at whatever value it had before.
        if (theCurrentRound != CurrentRound.Done)
            BossSpeaking.SetInteger("Round", (int)theCurrentRound);
    }

    public void StartNewRound()
    {
        DisplayOrders();

        if (theCurrentRound == CurrentRound.Signature)
            BossSpeaking.SetInteger("Round", (int)CurrentRound.Signature);
        if (theCurrentRound == CurrentRound.Stamp)
            BossSpeaking.SetInteger("Round", (int)CurrentRound.Stamp);
        if (theCurrentRound == CurrentRound.Folder)
            BossSpeaking.SetInteger("Round", (int)CurrentRound.Folder);

        // Done ends the sequence: no workers are reassigned and the player stays frozen.
        if (theCurrentRound == CurrentRound.Done)
        {
            Player.SetControlsEnabled(false);
            return;
        }

        List<PlayerInventoryVA.InventoryItem> items = new List<PlayerInventoryVA.InventoryItem>()
        {
            PlayerInventoryVA.InventoryItem.Signature,
            PlayerInventoryVA.InventoryItem.Stamp,
            PlayerInventoryVA.InventoryItem.Folder,
        };
        // Only the Stamp and Folder rounds start instructions from here.
        switch (theCurrentRound)
        {
            case CurrentRound.Signature:
                items.Remove(PlayerInventoryVA.InventoryItem.Signature);
                SetUpWorkers(PlayerInventoryVA.InventoryItem.Signature, items);
                break;
            case CurrentRound.Stamp:
                items.Remove(PlayerInventoryVA.InventoryItem.Stamp);
                SetUpWorkers(PlayerInventoryVA.InventoryItem.Stamp, items);
                StartCoroutine(ShowInstructions());
                break;
            case CurrentRound.Folder:
                items.Remove(PlayerInventoryVA.InventoryItem.Folder);
                SetUpWorkers(PlayerInventoryVA.InventoryItem.Folder, items);
                StartCoroutine(ShowInstructions());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shuffles the workers in place with a Fisher-Yates pass while assigning items. The worker
    /// placed at index 0 gets the needle, and since the haystack excludes the needle, exactly one
    /// worker wants it. The rest cycle through the haystack by index. For example, with 4 workers
    /// in the Stamp round the haystack is [Signature, Folder], so indices 1, 2 and 3 get Folder,
    /// Signature and Folder.
    /// </summary>
    private void SetUpWorkers(PlayerInventoryVA.InventoryItem needle, List<PlayerInventoryVA.InventoryItem> haystack)
    {
        haystack.Remove(needle);
        // At least one works wants the correct needle
        for (int i = 0; i < workers.Count; i++)
        {
            // The upper bound is exclusive, so the pick comes only from workers not yet placed, at
            // index i or later.
            int randomIdx = UnityEngine.Random.Range(i, workers.Count);
            WorkerVA worker = workers[randomIdx];
            if (i == 0)
                worker.AssignItemType(needle);
            else
            {
                int idx = i % haystack.Count;
                worker.AssignItemType(haystack[idx]);
            }
            // Fisher-Yates workers
            workers[randomIdx] = workers[i];
            workers[i] = worker;
        }
    }
}
