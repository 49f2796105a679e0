/*
 * Plays the VA office level. Fetch walks to the worker holding an item, picks it up and carries it
 * to the boss at x = 0. The tests check that the rounds advance through Signature, Stamp and
 * Folder, that a wrong item resets the round, and which items the four workers hold.
 * BossRoundManagerVA holds the round and workers, and PlayerInventoryVA holds the carried item.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Item = PlayerInventoryVA.InventoryItem;

public class VATests
{
    static BossRoundManagerVA Manager => Game.Get<BossRoundManagerVA>("BossRoundManagerVA");
    static PlayerInventoryVA Inventory => Game.Get<PlayerInventoryVA>("ItemCircle");

    /// <summary>
    /// Assumes a walking speed of 6 units per second. For example, from x = 0 to -13 the wait is 13
    /// / 6 = 2.17 s, formatted to two decimals. The extra 0.04 s after stopping lets the player
    /// settle.
    /// </summary>
    static void WalkTo(float x)
    {
        float from = GameObject.Find("Player").transform.position.x;
        Game.Run($"move {(x > from ? 1 : -1)} 0", $"wait {System.Math.Abs(x - from) / 6:0.00}", "move 0 0", "wait 0.04");
    }

    static void Fetch(Item item)
    {
        // First throws when no worker holds the item, which would end the test there.
        WalkTo(Manager.workers.First(w => w.currentItemHolding == item).transform.position.x);
        Game.Run("interact");
        Assert.Equal(item, Inventory.heldInventoryItem);
        WalkTo(0);
        Game.Run("interact");
    }

    [Fact]
    public void BringingTheThreeItemsInOrderBeatsTheLevelAndTheExitLeadsToTheStreet()
    {
        Game.Start("VA");
        // The first input comes 5.6 s into the level.
        Game.Run("wait 5.6");
        // Delivers the three items in round order, waiting 5.2 s after each delivery for the next
        // round.
        foreach (Item item in new[] { Item.Signature, Item.Stamp, Item.Folder })
        {
            Fetch(item);
            Game.Run("wait 5.2");
        }
        Assert.Equal(BossRoundManagerVA.CurrentRound.Done, Manager.theCurrentRound);
        Assert.True(Game.State.HasBeatVALevel);
        Assert.True(Manager.FolderAnimator.GetBool("OrdersCompleted"));
        // The exit is at x = -13. By 1.1 s later the street has loaded and the VA door is hidden,
        // since the level counts as beaten.
        WalkTo(-13);
        Game.Run("wait 1.1");
        Assert.Equal(DischargedGameScenes.SceneName.VA, Game.State.lastPlayerLocation);
        Assert.Equal("04-Street", Game.Scene);
        Assert.Null(GameObject.Find("VADoor"));
    }

    [Fact]
    public void AWrongItemMakesTheBossRepeatTheOrdersAndIsDropped()
    {
        Game.Start("VA");
        Game.Run("wait 5.6");
        // Bringing the Folder in the Signature round makes the boss speak and keeps the round at
        // Signature. The item is dropped and no signature is shown.
        Fetch(Item.Folder);
        Game.Run("wait 1.5");
        Assert.True(Manager.BossSpeaking.GetBool("isSpeaking"));
        Game.Run("wait 3");
        Assert.Equal(BossRoundManagerVA.CurrentRound.Signature, Manager.theCurrentRound);
        Assert.Equal(Item.None, Inventory.heldInventoryItem);
        Assert.False(Manager.SignatureAnimator.GetBool("HasSignature"));
    }

    [Fact]
    public void EachRoundOneWorkerHoldsTheNeededItemAndTheOthersCycleTheWrongOnes()
    {
        Game.Start("VA");
        Game.Run("wait 5.6");
        // Sorting by enum value ignores which worker holds what. Before and after the first round
        // the set is Signature, Stamp and two Folders. After the Stamp delivery it becomes
        // Signature, two Stamps and a Folder.
        Assert.Equal(new[] { Item.Signature, Item.Stamp, Item.Folder, Item.Folder }, Manager.workers.Select(w => w.currentItemHolding).OrderBy(i => i));
        Fetch(Item.Signature);
        Game.Run("wait 5.2");
        Assert.Equal(new[] { Item.Signature, Item.Stamp, Item.Folder, Item.Folder }, Manager.workers.Select(w => w.currentItemHolding).OrderBy(i => i));
        Fetch(Item.Stamp);
        Game.Run("wait 1.1");
        Assert.Equal(new[] { Item.Signature, Item.Stamp, Item.Stamp, Item.Folder }, Manager.workers.Select(w => w.currentItemHolding).OrderBy(i => i));
    }
}
