/*
 * A shop entry for one tank that keeps its purchase and selection state in PlayerPrefs. Start
 * reads whether this tank is owned and which entry is saved as "Selected", then highlights the
 * selected entry and shows the owned-state child. Action sends a tap to Select if the tank is
 * owned, or to Buy if it is not. All entries share the "Selected" key and the TankUIList taken
 * from ShopScript. The saved value is used as an index into that list, so each entry's Id must
 * match its position there.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lock : MonoBehaviour
{
    public string NameTank = "Tank";
    public int Id = 1;
    public int Price = 200;

    public bool Unlock;

    public Text PriceText;

    public MainVar MainVar;

    public GameObject[] TankUIList;

    public Animator GunAnimator;

    // Start is called before the first frame update
    void Start()
    {
        // Each entry reads the same list from the ShopScript on the object named "ShopPanel", so
        // every entry indexes the same set of entries.
        TankUIList = GameObject.Find("ShopPanel").GetComponent<ShopScript>().TankUIList;

        GunAnimator.enabled = false;
        // GetInt returns 0 for a missing key, so this branch runs only when a negative value was
        // stored. It resets the selection to entry 0 and highlights that entry.
        if(PlayerPrefs.GetInt("Selected") < 0)
        {
            PlayerPrefs.SetInt("Selected", 0);

            TankUIList[PlayerPrefs.GetInt("Selected")].GetComponent<Image>().color = new Color32(0, 154, 0, 255);
            TankUIList[PlayerPrefs.GetInt("Selected")].GetComponent<Lock>().GunAnimator.enabled = true;
        }
        

        // A stored 1 under this tank's name marks it as bought. A missing key reads as 0, so the
        // tank stays locked unless Unlock was already set on the component.
        if(PlayerPrefs.GetInt(NameTank) ==1)
        {
            Unlock = true;
        }

        if(PlayerPrefs.GetInt("Selected") == Id)
        {
            if (Unlock)
            {
                gameObject.GetComponent<Image>().color = new Color32(0, 154, 0, 255);
                GunAnimator.enabled = true;
            }
            else
            {
                // The saved selection points at a tank that is not owned. This entry is greyed and
                // the selection falls back to entry 0, which is highlighted instead.
                gameObject.GetComponent<Image>().color = new Color32(154, 154, 154, 255);
                PlayerPrefs.SetInt("Selected", 0);
                TankUIList[PlayerPrefs.GetInt("Selected")].GetComponent<Image>().color = new Color32(0, 154, 0, 255);
                TankUIList[PlayerPrefs.GetInt("Selected")].GetComponent<Lock>().GunAnimator.enabled = true;
            }
        }
        

        PriceText.text = Price.ToString();
        // Child 1 is hidden and child 0 is shown for an owned tank. Buy toggles the same children
        // in the same way.
        if (Unlock)
        {
            gameObject.transform.GetChild(1).gameObject.SetActive(false);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    public void Action()
    {
        if(Unlock)
        {
            Select();
        }
        else
        {
            Buy();
        }
    }

    /// <summary>
    /// The previous entry is looked up by the old saved index, so it must be greyed and its gun
    /// animation stopped before "Selected" is overwritten with this Id.
    /// </summary>
    protected void Select()
    {
        TankUIList[PlayerPrefs.GetInt("Selected")].GetComponent<Lock>().GunAnimator.enabled = false;
        TankUIList[PlayerPrefs.GetInt("Selected")].GetComponent<Image>().color = new Color32(154, 154, 154, 255);


        PlayerPrefs.SetInt("Selected", Id);
        gameObject.GetComponent<Image>().color = new Color32(0, 154, 0, 255);
        GunAnimator.enabled = true;

    }

    protected void Buy()
    {
        // The purchase goes through when coins equal the price, so 200 coins for a 200 tank leaves
        // 0. With too few coins, nothing happens.
        if(Price <= MainVar.coins)
        {
            MainVar.coins = MainVar.coins - Price;
            // Coins are saved before the text is refreshed, because UpCoinText reads the value
            // from PlayerPrefs rather than from MainVar.
            PlayerPrefs.SetInt("Coins", MainVar.coins);
            GameObject.Find("Canvas").GetComponent<SetCoinsText>().UpCoinText();
            // Buying does not select the tank; a second Action call does that through Select.
            Unlock = true;
            gameObject.transform.GetChild(1).gameObject.SetActive(false);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            PlayerPrefs.SetInt(NameTank, 1);
        }
    }
}
