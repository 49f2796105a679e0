/*
 * Hands one inventory item to whoever interacts and shows that item's sprite only while an
 * interactor is in range. AssignItemType stores the item and picks its sprite, while OnInRange and
 * OnLeftRange switch visibility.
 */
using UnityEngine;

public class WorkerVA : MonoBehaviour, IInteractable
{ 

    public Sprite SignatureSprite;
    public Sprite StampSprite;
    public Sprite FolderSprite;

    public PlayerInventoryVA.InventoryItem currentItemHolding;
    
    public bool Interact(Interactor interactor)
    {

        // Give the item we're holding to the player
        interactor.GetComponentInChildren<PlayerInventoryVA>().SetPlayerInventory(currentItemHolding);
        
        return true;
    }

    private void Start()
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }

    public void AssignItemType(PlayerInventoryVA.InventoryItem itemHolding)
    {
        currentItemHolding = itemHolding;
        UpdateSprite();
    }

    //Set sprite based on current item we're holding
    private void UpdateSprite()
    {
        // An item other than these three keeps whatever sprite was set before.
        if (currentItemHolding == PlayerInventoryVA.InventoryItem.Signature)
        {
            GetComponent<SpriteRenderer>().sprite = SignatureSprite;
        }
        else if (currentItemHolding == PlayerInventoryVA.InventoryItem.Stamp)
        {
            GetComponent<SpriteRenderer>().sprite = StampSprite;
        }
        else if (currentItemHolding == PlayerInventoryVA.InventoryItem.Folder)
        {
            GetComponent<SpriteRenderer>().sprite = FolderSprite;
        }
        // The sprite stays hidden even after a new item is assigned until OnInRange shows it.
        GetComponent<SpriteRenderer>().enabled = false;

    }


    public bool OnInRange(Interactor interactor)
    {
            // The range callbacks always report success and never check the interactor.
            GetComponent<SpriteRenderer>().enabled = true;
            return true;
    }

    public bool OnLeftRange(Interactor interactor)
    {
            GetComponent<SpriteRenderer>().enabled = false;
            return true;
    }
}
