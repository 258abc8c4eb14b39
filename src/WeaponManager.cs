using UnityEngine;
using UnityEngine.UI; 
/// <summary>
/// This Class is responsible for managing the weapons in the game.<br></br>
/// Inheritance:
/// <br>-Monobehaviour</br>
/// </summary>
public class WeaponManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last WeaponManager to wake replaces any earlier one.
    /// </summary>
    public static WeaponManager Instanecs;

    public WeaponList weaponList; // scriptable object of weapons list info in project .

    [Tooltip("A main content transform where all weapon button are exists.")]
    public Transform weaponContentTransform;

    [Header("GUI")]
    public GameObject storeButtonPrefab; // weapon button prefab to spawn
    public Button playButton; // to play the map after buying(or selecting), if the player heve enough coins.
    public Button buyButton; // to buy the weapon (if the player have requireed amount of coins)
    public Button AdButton;
    [Space]
    public Text nameText; // weapon name text.
    public Text costText;// weapon coins to buy wepon
    public Text damageText;//weapon damage buff
    public Text bulletText;//bullet capacity
    public Image weaponImage; // weapon corresponding image 
    [Space]
    public Text cashText;
    [Space]
    public Transform ErrorPanel;
    private Animator errorPanelAnim;
    //------------------
    private int activeWeapon; // saved wepon index
    private int selectedWeapon; // updated everytime new weapon are selected

    private ErrorManager errorManager = new ErrorManager();
    private void Awake()
    {
        Instanecs= this;
    }
    private void Start()
    {
        UpdateCashText(); // updating cash refernce
        InitStore(); // initialising weapon store

    }
    /// <summary>
    /// This method is responsible for initialising Weapon Store
    /// </summary>
    private void InitStore()
    {
        // Weapon 0 is always owned, so the store always has a valid current weapon to fall back
        // on.
        if (!SaveManager.Instance.IsPrimaryWeaponOwned(0))
        {
            // if SAW(weapon at index 0 in weapon list) is not owned then unlock it
            SaveManager.Instance.UnlockPrimaryWeapon(0);
           
            // make SAW(weapon at index 0 in weapon list) as currets weapon
            SaveManager.Instance.state.currentPrimaryWeapon = 0;
          
            // saving in database
            SaveManager.Instance.Save();
        }
        //get the saved weapon and make it as active and selected weapon
        activeWeapon = SaveManager.Instance.state.currentPrimaryWeapon;
        selectedWeapon = activeWeapon;

        // if the play button refernce is missing
        if (playButton == null)
        {
            errorManager.ShowErrorMessage("Play Button is missing");
            return;
        }

        // if the buy button refernce is missing
        if(buyButton == null)
        {
            errorManager.ShowErrorMessage("Buy Button is missing");
            return;
        }

        // Running these after the null checks keeps ButtonState from touching missing buttons.
        ButtonState(selectedWeapon); // updating base on index buttonstate
        UpdateInfo(selectedWeapon); // updating information corresponding to weapon at index in weaponinfo list.
        // Buttons are created before the init pass, since that pass walks the children of
        // weaponContentTransform.
        SpawnStoreButtons(); // spawing store buttons
        InitStoreButton(); // initialising each button
    }

    /// <summary>
    /// This method displays all the weapon in store as UI Button and 
    /// add lisenter onto it.
    /// </summary>
    private void InitStoreButton()
    {
        // here we access all the child button of WeaponContentTransform game object
        // Hierarachy
        // |
        // |-WeaponContentTransform
        //      |
        //      |-Button 1
        //      |-Button 2
        //      |-Button 3 and so on along some vertical space between them.
        
        if(weaponContentTransform == null)
        {
            errorManager.ShowErrorMessage("Weapon Content Transform not found!");
            return;
        }
        for (int i = 0; i < weaponContentTransform.childCount; i++)
        {
            // to assign each button their corresponding index.
            int current = i;

            // getting the reference of child button object, so that we can modify they characteristics
            // in loop one of the button will have button refernce , image refernce, text refernce
            Button b = weaponContentTransform.GetChild(current).GetComponent<Button>();

            // get the text reference of the button
            Text t = weaponContentTransform.GetChild(current).GetComponentInChildren<Text>();


            // if the weapon is owned then
            if (SaveManager.Instance.IsPrimaryWeaponOwned(i))
            {
                // if the button is button current selected weapon
                if (i == activeWeapon)
                {
                    // With a current icon set, UpdateUI shows that icon beside the label text.
                    UpdateUI(t, "当前", b.image, weaponList.weaponCurrentIcon);
                }
                // the its svaed weapon and user locked it
                else
                {
                    UpdateUI(t, weaponList.weapons[i].weaponName, b.image, weaponList.weaponUnlockedIcon);
                }
            }
            // if weapon not owned
            else
            {
                UpdateUI(t, "未解锁", b.image, weaponList.weaponLockedIcon);
            }


            // adding lisenter so that when player perform click event this method get calld where parameter index
            // is index of clicked button, text reference, and image reference.
            b.onClick.AddListener( ()
                => OnStoreItemSelect( current,t,b.image) 
                );
        }
    }

    /// <summary>
    /// Executed when some Store button is selected
    /// </summary>
    /// <param name="index">index of button at which player perform the action</param>
    /// <param name="t">Text reference</param>
    /// <param name="s">Image reference</param>
    private void OnStoreItemSelect(int index,Text t,Image s)
    {
        
        selectedWeapon = index;
        ButtonState(selectedWeapon);

        //performing action if the player has bought that weapon
        if (SaveManager.Instance.IsPrimaryWeaponOwned(selectedWeapon))
        {
            if (activeWeapon != selectedWeapon)
            {
                //setting the previous button display text
                SetPreviousButton(selectedWeapon);
                activeWeapon = selectedWeapon;
                UpdateUI(t,"当前!",s,weaponList.weaponCurrentIcon);
                // saving this as currnet weapon
                SaveManager.Instance.state.currentPrimaryWeapon = activeWeapon;
                // finally saving 
                SaveManager.Instance.Save();
            }
            // Index 1 is the weapon unlocked through an ad; it gets its own button in ButtonState.
            if (index == 1) { Debug.Log("广告获取！"); }
            
        }
        // updating info corresponding to selected button, 
        // action will be performed if button is clicked even one time.
        UpdateInfo(selectedWeapon);
    }


    private void UpdateInfo(int index)
    {
        if(nameText==null || damageText==null || costText==null || bulletText == null || weaponImage == null)
        {
            errorManager.ShowErrorMessage("Some UI Element of weapon is missin in inspector!");
            return;
        }
        nameText.text = weaponList.weapons[index].weaponName;
        damageText.text = weaponList.weapons[index].weaponDamage.ToString();
        costText.text = weaponList.weapons[index].weaponCost.ToString();
        bulletText.text = weaponList.weapons[index].bullets.ToString();
        if (weaponList.weapons[index].weaponSprite == null)
        {
            errorManager.ShowErrorMessage("Weapon Sprite is missin in weapon scriptable object!");
            return;
        }
        weaponImage.sprite = weaponList.weapons[index].weaponSprite;
        // Resizes the image to the sprite's own pixel size, so each weapon keeps its proportions.
        weaponImage.SetNativeSize();
    }

    /// <summary>
    /// This method is responsible for updating the text and sprite of the button
    /// </summary>
    /// <param name="t">animators Text reference</param>
    /// <param name="text">text to be displayed</param>
    /// <param name="buttonImage">image component that shows the sprite</param>
    /// <param name="weaponStatusSprite">weapon status sprite i.e current weapon or unclocked or lucked</param>
    /// <remarks>if weapon weaponCurrentIcon is empty then only text is being update</remarks>
    private void UpdateUI(Text t,string text,Image buttonImage,Sprite weaponStatusSprite)
    {
        t.text = text;
        // The status sprite is shown as well when a current icon is configured in the weapon list.
        if (weaponList.weaponCurrentIcon != null)
        {
            buttonImage.sprite = weaponStatusSprite;
        }
    }

    /// <summary>
    /// This method is responsible updating the Play and Buy Button Status based upon index ownership
    /// </summary>
    /// <param name="index">index at which player performs action</param>
    private void ButtonState(int index)
    {
        // if the user not owns the weapon then change the status buttons
        if (!SaveManager.Instance.IsPrimaryWeaponOwned(index))
        {
            // Unowned weapons hide Play; index 1 swaps the buy button for the ad button.
            playButton.gameObject.SetActive(false);
            buyButton.gameObject.SetActive(true);
            if (index == 1) 
            {
                buyButton.gameObject.SetActive(false);
                AdButton.gameObject.SetActive(true);
            }                                  //广告按钮！
            else 
            {
                buyButton.gameObject.SetActive(true);
                AdButton.gameObject.SetActive(false);
            }
        }
        else
        {
            // The ad button is left in whatever state it had when an owned weapon is selected.
            playButton.gameObject.SetActive(true);
            buyButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// This methdo spawns the weapon button in Store area.
    /// </summary>
    private void SpawnStoreButtons()
    {
        if(storeButtonPrefab == null)
        {
            errorManager.ShowErrorMessage("Store Button Prefab not found!");
            return;
        }
        for (int i = 0; i < weaponList.weapons.Count; i++)
        {
            // One button per weapon list entry, added in list order under the content transform.
            var go = Instantiate(storeButtonPrefab);
             go.transform.SetParent(weaponContentTransform);
        }
    }


    /// <summary>
    /// This method updates the saved cash value.
    /// </summary>
    public void UpdateCashText()
    {
        if(cashText==null)
        {
            errorManager.ShowErrorMessage("Cash Text is missin in inspector!");
            return;
        }
        cashText.text = SaveManager.Instance.state.cash.ToString();
    }

    /// <summary>
    /// Updating text to be previosly buyed but not selected weapon.
    /// </summary>
    /// <param name="currentIndex">current locked but owned weapon</param>
    private void SetPreviousButton(int currentIndex)
    {
        // Must run before activeWeapon is updated, so it can still reset the old button's label and icon.
        if (activeWeapon == currentIndex) return;
        weaponContentTransform.GetChild(currentIndex).GetComponentInChildren<Text>().text = "当前!";
       UpdateUI(weaponContentTransform.GetChild(activeWeapon).GetComponentInChildren<Text>(), weaponList.weapons[activeWeapon].weaponName, weaponContentTransform.GetChild(activeWeapon).GetComponent<Image>(), weaponList.weaponUnlockedIcon);
        
    }
    /// <summary>
    /// This method is responsible for purchasing weapon by updating cash text,weapon status
    /// </summary>
    public void BuyWeapon()
    {
        // if the weapon is owned then return
        if (SaveManager.Instance.IsPrimaryWeaponOwned(selectedWeapon)) return;

        // if the we dont have enough cash to buy
        if (!SaveManager.Instance.CanPurchase(weaponList.weapons[selectedWeapon].weaponCost))
        {
            ShowErrorDialog(true);
            return;
        }

        // if the weapon is not owned by the user then purchase it

        // unlock this weapon
        SaveManager.Instance.UnlockPrimaryWeapon(selectedWeapon);

        // decreament the cash
        SaveManager.Instance.state.cash -= weaponList.weapons[selectedWeapon].weaponCost;

        // update the previos text
        SetPreviousButton(selectedWeapon);

        //updating current weapon
        activeWeapon = selectedWeapon;

        // setting the user current weapon 
        SaveManager.Instance.state.currentPrimaryWeapon = activeWeapon;

        //updating text
        UpdateCashText();

        //update the current selected button to play button
        ButtonState(activeWeapon);

        //update ui both text and image
        Image buttonImage = weaponContentTransform.GetChild(selectedWeapon).GetComponent<Image>();
        // Looks the button up again by the selected index, which ties child order to weapon order.
        Text buttonText = weaponContentTransform.GetChild(selectedWeapon).GetComponentInChildren<Text>();
        UpdateUI(buttonText, "当前!", buttonImage, weaponList.weaponCurrentIcon);

        //saving all the updated value
        SaveManager.Instance.Save();
    }


    public void AdGetGan() 
    {
        // Adds 1200 and saves before unlocking; the weapon cost is then subtracted, so the net
        // change is 1200 minus that cost.
        SaveManager.Instance.state.cash += 1200;
        SaveManager.Instance.Save();
        SaveManager.Instance.UnlockPrimaryWeapon(1);
        // decreament the cash
        SaveManager.Instance.state.cash -= weaponList.weapons[1].weaponCost;

        // update the previos text
        SetPreviousButton(1);

        //updating current weapon
        activeWeapon = 1;

        // setting the user current weapon 
        SaveManager.Instance.state.currentPrimaryWeapon = activeWeapon;

        //updating text
        UpdateCashText();

        //update the current selected button to play button
        ButtonState(activeWeapon);

        //update ui both text and image
        Image buttonImage = weaponContentTransform.GetChild(1).GetComponent<Image>();
        Text buttonText = weaponContentTransform.GetChild(1).GetComponentInChildren<Text>();
        UpdateUI(buttonText, "当前!", buttonImage, weaponList.weaponCurrentIcon);

        //saving all the updated value
        SaveManager.Instance.Save();
    }

    /// <summary>
    /// Adds 1000 cash, saves it and refreshes the cash text.
    /// </summary>
    public void Get1000()
    {
        SaveManager.Instance.state.cash += 1000;
        SaveManager.Instance.Save();
        GameTools.AndroidToast("1000");
        UpdateCashText();
    }
    /// <summary>
    /// Error Dialog when you cant afford the weapon
    /// </summary>
    public void ShowErrorDialog(bool isShow)
    {
        // The Animator is looked up on every call, and the panel must have one among its children.
        errorPanelAnim = ErrorPanel.GetComponentInChildren<Animator>();
        ErrorPanel.gameObject.SetActive(isShow);
        errorPanelAnim.SetBool("IsOpen", isShow);
    }
}
