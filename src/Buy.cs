/*
 * Acts as the purchase button for the item selected in MenuManager. CanBuy reloads the item, fish
 * count and survival time, then enables the button or shows the error message. OnClick checks
 * again, adds one item, deducts the price and saves both through GameStateManager.
 */
using UnityEngine;

public class Buy : MonoBehaviour
{
    public GameObject errorMsg;
    UIImageButton button;
    Item item;
    int ownedFish;
    float survivalTime;

    void OnEnable()
    {
        button = GetComponent<UIImageButton>();
        CanBuy();
    }

    void OnClick()
    {
        // Values are read again on click because the fish count or selection may have changed
        // since the button was enabled.
        CanBuy();
        if (ownedFish >= item.price && survivalTime >= item.survivalLimit)
        {
            GameStateManager.UpdateItem(item.index, 1);
            UserItems.Instance.UpdateItem(item.type.ToString(), GameStateManager.ownedItems[item.index]);
            // For example, 1000 owned fish minus a price of 300 leaves 700, which is saved as a
            // string.
            int totalFish = ownedFish - item.price;
            GameStateManager.UpdateUserInfo("fishes", totalFish.ToString());
           try
            {
                StartCoroutine(FishCount.Instance.CountTo());
            }
            catch { }
            // Refreshes the button, which disables it when the remaining fish are below the price.
            CanBuy();
        }
    }

    void CanBuy()
    {
        item = GameStateManager.items[MenuManager.Instance.selectedItem];
        // Parsing throws if the stored values are not numeric.
        ownedFish = int.Parse(GameStateManager.userinfo["fishes"]);
        survivalTime = float.Parse(GameStateManager.userinfo["survivalTime"]);

        if (ownedFish >= item.price && survivalTime >= item.survivalLimit)
        {
            button.isEnabled = true;
            errorMsg.SetActive(false);
        }
        else
        {
            button.isEnabled = false;
            errorMsg.SetActive(true);
        }
    }
}
