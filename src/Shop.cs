/*
 * Runs the shop screen. Awake rebuilds each bunny slot from PlayerPrefs, SelectBtn switches
 * between shop tabs, and the two buy methods spend the saved "carrot" balance. Bunnies are tracked
 * by a per-index ownership key ("bunny" + i set to 1) plus one "bunny" key that holds the selected
 * index. Owned slots hide their price and show the select or selected sprites. Power-ups are
 * consumables whose saved counters rise by one per purchase. Each successful spend writes the new
 * balance to the main menu's carrot text, and a short balance opens shopPanel[2].
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public bool isButtonZoom;
    public Image[] optionBtn;
    public Image[] optionText;
    /// <summary>
    /// buyBtn, price and selectStatus are parallel per-bunny arrays. The loops run to
    /// buyBtn.Length, so price and selectStatus need at least as many entries.
    /// </summary>
    public Image[] buyBtn;
    public GameObject[] price;
    public Image[] selectStatus;
    public Sprite selected;
    public Sprite select;
    public Sprite selectText;
    public Sprite selectedText;
    public Sprite whiteImg, greyImg;
    /// <summary>
    /// Indexed per tab alongside optionText, so each needs at least optionBtn.Length entries.
    /// </summary>
    public Sprite[] whiteText, greyText;
    public GameObject[] shopPanel;
   
    /// <summary>
    /// These hold only the price of the latest call; each branch sets them just before comparing
    /// against the carrot balance.
    /// </summary>
    private int bunnyPrice;
    private int powerUpPrice;



    private void Awake()
    {
        // Marks bunny 0 owned on every start, so the default bunny always shows as owned. With no
        // saved "bunny" key, GetInt returns 0, so bunny 0 also shows as selected.
        PlayerPrefs.SetInt("bunny" + 0, 1);
        for (int i = 0; i < buyBtn.Length; i++)
        {
            // An owned slot hides its price and gets the select sprites, then the selected slot
            // overrides them with the selected sprites. Unowned slots keep their scene setup.
            if (PlayerPrefs.GetInt("bunny" + i) == 1)
            {
                price[i].SetActive(false);
                selectStatus[i].gameObject.SetActive(true);
                selectStatus[i].sprite = selectText;
                buyBtn[i].sprite = select;
                if (PlayerPrefs.GetInt("bunny") == i)
                {
                    buyBtn[i].sprite = selected;
                    selectStatus[i].sprite = selectedText;
                }
            }
        }
    }

    /// <summary>
    /// Shows only the tab whose index equals optionType, giving it white sprites and the rest grey.
    /// For example, optionType 1 activates shopPanel[1] and deactivates every other panel below
    /// optionBtn.Length. A value outside that range leaves all of those tabs grey and hidden.
    /// </summary>
    public void SelectBtn(int optionType)
    {
        for (int i = 0; i < optionBtn.Length; i++)
        {
            if (i == optionType)
            {
                optionText[i].sprite = whiteText[i];
                optionBtn[i].sprite = whiteImg;
                shopPanel[i].SetActive(true);
            }
            else
            {
                optionText[i].sprite = greyText[i];
                optionBtn[i].sprite = greyImg;
                shopPanel[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Handles one bunny slot per call: an unowned bunny is bought if the balance covers its price,
    /// and an owned bunny becomes the selected one. Types 0 to 4 cost 0, 10, 2000, 3000 and 4000;
    /// any other type does nothing. Buying only sets ownership, so a second call with the same type
    /// is needed to select it.
    /// </summary>
    public void BuyBunny(int bunnyType)
    {
        if (bunnyType == 0)
        {
            bunnyPrice = 0;
            // Type 0 has no short-balance branch; a price of 0 is covered whenever the balance is
            // zero or more.
            if (PlayerPrefs.GetInt("bunny" + bunnyType) == 0)
            {
                if (PlayerPrefs.GetInt("carrot") >= bunnyPrice)
                {
                    // Deducts before setting the ownership flag, then refreshes the menu text from
                    // the stored value rather than from a local copy.
                    PlayerPrefs.SetInt("carrot", PlayerPrefs.GetInt("carrot") - bunnyPrice);
                    Menu1._mainmenu.totalCarrot.text = PlayerPrefs.GetInt("carrot").ToString();
                    PlayerPrefs.SetInt("bunny" + bunnyType, 1);
                    price[bunnyType].SetActive(false);
                    selectStatus[bunnyType].gameObject.SetActive(true);
                    selectStatus[bunnyType].sprite = selectText;
                    
                    
                }
            }
            else if (PlayerPrefs.GetInt("bunny" + bunnyType) == 1)
            {
                // Saves the selection first so the redraw loop reads the new index. The loop moves
                // the selected sprites to this slot and resets the previously selected one back to
                // select.
                PlayerPrefs.SetInt("bunny", bunnyType);
                for (int i = 0; i < buyBtn.Length; i++)
                {
                    if (PlayerPrefs.GetInt("bunny" + i) == 1)
                    {
                        price[i].SetActive(false);
                        selectStatus[i].gameObject.SetActive(true);
                        selectStatus[i].sprite = selectText;
                        buyBtn[i].sprite = select;
                        if (PlayerPrefs.GetInt("bunny") == i)
                        {
                            buyBtn[i].sprite = selected;
                            selectStatus[i].sprite = selectedText;
                        }
                    }
                }
            }
        }
        else if (bunnyType == 1)
        {
            // Same flow as type 0 at price 10, plus a short-balance branch. For example, 25
            // carrots leave 15 after purchase.
            bunnyPrice = 10;
            if (PlayerPrefs.GetInt("bunny" + bunnyType) == 0)
            {
                if (PlayerPrefs.GetInt("carrot") >= bunnyPrice)
                {
                    PlayerPrefs.SetInt("carrot", PlayerPrefs.GetInt("carrot") - bunnyPrice);
                    Menu1._mainmenu.totalCarrot.text = PlayerPrefs.GetInt("carrot").ToString();
                    PlayerPrefs.SetInt("bunny" + bunnyType, 1);
                    price[bunnyType].SetActive(false);
                    selectStatus[bunnyType].gameObject.SetActive(true);
                    selectStatus[bunnyType].sprite = selectText;
                }

                else if (PlayerPrefs.GetInt("carrot") < bunnyPrice)
                {
                    // Reached when the balance is below the price; nothing is spent or saved.
                    shopPanel[2].SetActive(true);
                }
                
            }
            else if (PlayerPrefs.GetInt("bunny" + bunnyType) == 1)
            {
                PlayerPrefs.SetInt("bunny", bunnyType);
                for (int i = 0; i < buyBtn.Length; i++)
                {
                    if (PlayerPrefs.GetInt("bunny" + i) == 1)
                    {
                        price[i].SetActive(false);
                        selectStatus[i].gameObject.SetActive(true);
                        selectStatus[i].sprite = selectText;
                        buyBtn[i].sprite = select;
                        if (PlayerPrefs.GetInt("bunny") == i)
                        {
                            buyBtn[i].sprite = selected;
                            selectStatus[i].sprite = selectedText;
                        }
                    }
                }
            }
        }
        else if (bunnyType == 2)
        {
            // With 1999 carrots the else branch opens shopPanel[2]; with exactly 2000 the purchase
            // goes through and the balance drops to 0.
            bunnyPrice = 2000;
            if (PlayerPrefs.GetInt("bunny" + bunnyType) == 0)
            {
                if (PlayerPrefs.GetInt("carrot") >= bunnyPrice)
                {
                    PlayerPrefs.SetInt("carrot", PlayerPrefs.GetInt("carrot") - bunnyPrice);
                    Menu1._mainmenu.totalCarrot.text = PlayerPrefs.GetInt("carrot").ToString();
                    PlayerPrefs.SetInt("bunny" + bunnyType, 1);
                    price[bunnyType].SetActive(false);
                    selectStatus[bunnyType].gameObject.SetActive(true);
                    selectStatus[bunnyType].sprite = selectText;
                }

                else if (PlayerPrefs.GetInt("carrot") < bunnyPrice)
                {
                    shopPanel[2].SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt("bunny" + bunnyType) == 1)
            {
                PlayerPrefs.SetInt("bunny", bunnyType);
                for (int i = 0; i < buyBtn.Length; i++)
                {
                    if (PlayerPrefs.GetInt("bunny" + i) == 1)
                    {
                        price[i].SetActive(false);
                        selectStatus[i].gameObject.SetActive(true);
                        selectStatus[i].sprite = selectText;
                        buyBtn[i].sprite = select;
                        if (PlayerPrefs.GetInt("bunny") == i)
                        {
                            buyBtn[i].sprite = selected;
                            selectStatus[i].sprite = selectedText;
                        }
                    }
                }
            }
        }
        else if (bunnyType == 3)
        {
            // Same flow at price 3000.
            bunnyPrice = 3000;
            if (PlayerPrefs.GetInt("bunny" + bunnyType) == 0)
            {
                if (PlayerPrefs.GetInt("carrot") >= bunnyPrice)
                {
                    PlayerPrefs.SetInt("carrot", PlayerPrefs.GetInt("carrot") - bunnyPrice);
                    Menu1._mainmenu.totalCarrot.text = PlayerPrefs.GetInt("carrot").ToString();
                    PlayerPrefs.SetInt("bunny" + bunnyType, 1);
                    price[bunnyType].SetActive(false);
                    selectStatus[bunnyType].gameObject.SetActive(true);
                    selectStatus[bunnyType].sprite = selectText;
                }

                else if (PlayerPrefs.GetInt("carrot") < bunnyPrice)
                {
                    shopPanel[2].SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt("bunny" + bunnyType) == 1)
            {
                PlayerPrefs.SetInt("bunny", bunnyType);
                for (int i = 0; i < buyBtn.Length; i++)
                {
                    if (PlayerPrefs.GetInt("bunny" + i) == 1)
                    {
                        price[i].SetActive(false);
                        selectStatus[i].gameObject.SetActive(true);
                        selectStatus[i].sprite = selectText;
                        buyBtn[i].sprite = select;
                        if (PlayerPrefs.GetInt("bunny") == i)
                        {
                            buyBtn[i].sprite = selected;
                            selectStatus[i].sprite = selectedText;
                        }
                    }
                }
            }
        }
        else if (bunnyType == 4)
        {
            // Same flow at price 4000.
            bunnyPrice = 4000;
            if (PlayerPrefs.GetInt("bunny" + bunnyType) == 0)
            {
                if (PlayerPrefs.GetInt("carrot") >= bunnyPrice)
                {
                    PlayerPrefs.SetInt("carrot", PlayerPrefs.GetInt("carrot") - bunnyPrice);
                    Menu1._mainmenu.totalCarrot.text = PlayerPrefs.GetInt("carrot").ToString();
                    PlayerPrefs.SetInt("bunny" + bunnyType, 1);
                    price[bunnyType].SetActive(false);
                    selectStatus[bunnyType].gameObject.SetActive(true);
                    selectStatus[bunnyType].sprite = selectText;
                }

                else if (PlayerPrefs.GetInt("carrot") < bunnyPrice)
                {
                    shopPanel[2].SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt("bunny" + bunnyType) == 1)
            {
                PlayerPrefs.SetInt("bunny", bunnyType);
                for (int i = 0; i < buyBtn.Length; i++)
                {
                    if (PlayerPrefs.GetInt("bunny" + i) == 1)
                    {
                        price[i].SetActive(false);
                        selectStatus[i].gameObject.SetActive(true);
                        selectStatus[i].sprite = selectText;
                        buyBtn[i].sprite = select;
                        if (PlayerPrefs.GetInt("bunny") == i)
                        {
                            buyBtn[i].sprite = selected;
                            selectStatus[i].sprite = selectedText;
                        }
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Buys one unit of a consumable. Types 0 to 3 cost 600, 200, 100 and 300 and raise the
    /// itemRespawn, itemFlash, itemMagnet and itemCheckPoint counters. Any other type does nothing.
    /// There is no ownership check, so repeated calls keep stacking.
    /// </summary>
    public void BuyPowerups(int powerupsType)
    {
        if (powerupsType == 0)
        {
            powerUpPrice = 600;
            if (PlayerPrefs.GetInt("carrot") >= powerUpPrice)
            {
                // The counter rises before the deduction, but both happen in the same branch. For
                // example, 650 carrots yield one more respawn and leave 50.
                PlayerPrefs.SetInt("itemRespawn", PlayerPrefs.GetInt("itemRespawn") + 1);
                PlayerPrefs.SetInt("carrot", PlayerPrefs.GetInt("carrot") - powerUpPrice);
                Menu1._mainmenu.totalCarrot.text = PlayerPrefs.GetInt("carrot").ToString();
            }

            else if (PlayerPrefs.GetInt("carrot") < powerUpPrice)
            {
                // Balance below 600: neither the counter nor the balance changes.
                shopPanel[2].SetActive(true);
            }
            
        }
        else if (powerupsType == 1)
        {
            powerUpPrice = 200;
            if (PlayerPrefs.GetInt("carrot") >= powerUpPrice)
            {
                PlayerPrefs.SetInt("itemFlash", PlayerPrefs.GetInt("itemFlash") + 1);
                PlayerPrefs.SetInt("carrot", PlayerPrefs.GetInt("carrot") - powerUpPrice);
                Menu1._mainmenu.totalCarrot.text = PlayerPrefs.GetInt("carrot").ToString();
            }

            else if (PlayerPrefs.GetInt("carrot") < powerUpPrice)
            {
                shopPanel[2].SetActive(true);
            }
        }
        else if (powerupsType == 2)
        {
            // Cheapest item. For example, with 100 carrots the purchase succeeds and the balance
            // reaches 0.
            powerUpPrice = 100;
            if (PlayerPrefs.GetInt("carrot") >= powerUpPrice)
            {
                PlayerPrefs.SetInt("itemMagnet", PlayerPrefs.GetInt("itemMagnet") + 1);
                PlayerPrefs.SetInt("carrot", PlayerPrefs.GetInt("carrot") - powerUpPrice);
                Menu1._mainmenu.totalCarrot.text = PlayerPrefs.GetInt("carrot").ToString();
            }

            else if (PlayerPrefs.GetInt("carrot") < powerUpPrice)
            {
                shopPanel[2].SetActive(true);
            }
        }
        else if (powerupsType == 3)
        {
            powerUpPrice = 300;
            if (PlayerPrefs.GetInt("carrot") >= powerUpPrice)
            {
                PlayerPrefs.SetInt("itemCheckPoint", PlayerPrefs.GetInt("itemCheckPoint") + 1);
                PlayerPrefs.SetInt("carrot", PlayerPrefs.GetInt("carrot") - powerUpPrice);
                Menu1._mainmenu.totalCarrot.text = PlayerPrefs.GetInt("carrot").ToString();
            }

            else if(PlayerPrefs.GetInt("carrot") < powerUpPrice)
            {
                shopPanel[2].SetActive(true);
            }
        }
    }
}
