/*
 * Runs the vehicle shop: the van (index 0) is always available, while the truck (1, 5000 coins)
 * and pickup (2, 3000 coins) are bought with the coin total kept in the "YourTotalScore"
 * preference. The selected vehicle is drawn at full scale and the others at 0.8, and its index is
 * saved as "vehicle". Buying takes two calls: Truck, PickUpTruck or a ClickOn...Lock method sets
 * price and vehicle and opens a panel, then UnLock reads those fields to charge and unlock. The
 * settings panel also stores a control mode as "setting".
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour
{
    public GameObject setting;
    public GameObject GetFreeCoinsBg;
    public GameObject EnoughCoinsUnLockBg;
    public GameObject DoNotEnoughCoinsUnLockBg;
    public GameObject truck;
    public GameObject van;
    public GameObject pickuptruck;
    public GameObject LockTruck;
    public GameObject LockPickUpTruck;
    public Text coins;
    public Text UnLockText;
    public Text PriceText;
    /// <summary>
    /// Index of the vehicle pending purchase, set before UnLock runs; 1 is the truck, 2 the pickup.
    /// </summary>
    private int vehicle;
    /// <summary>
    /// Cost of the pending purchase, read by UnLock.
    /// </summary>
    private int price;
	public AudioClip OnButtonClick;
	public AudioSource audio;
    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 for a missing key, so a fresh install highlights the van; any value
        // other than 0 or 1 highlights the pickup.
        if (PlayerPrefs.GetInt("vehicle") == 0)
        {
            van.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            truck.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
            pickuptruck.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
        }
        else if (PlayerPrefs.GetInt("vehicle") == 1)
        {
            van.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
            truck.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            pickuptruck.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
        }
        else
        {
            van.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
            truck.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
            pickuptruck.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }

        // A value of 1 marks a bought vehicle, so its lock overlay is hidden.
        if (PlayerPrefs.GetInt("Truck") == 1)
        {
            LockTruck.SetActive(false);
        }


        if (PlayerPrefs.GetInt("PickUpTruck") == 1)
        {
            LockPickUpTruck.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed each frame so the display follows purchases made in UnLock.
        coins.text = "" + PlayerPrefs.GetInt("YourTotalScore");


        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }
    }


    public void Van()
    {
        PlayerPrefs.SetInt("vehicle", 0);

        van.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        truck.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
        pickuptruck.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
    }
    public void Truck()
    {
        // When not yet owned, this only prepares the purchase and opens a panel; selection happens
        // in UnLock. For example, with 6000 coins the enough-coins panel opens, with 4000 the
        // not-enough panel.
        if (PlayerPrefs.GetInt("Truck") != 1)
        {
            price = 5000;
            vehicle = 1;
            if (PlayerPrefs.GetInt("YourTotalScore") >= price)
            {
                EnoughCoinsUnLockBg.SetActive(true);
            }
            else
            {
                DoNotEnoughCoinsUnLockBg.SetActive(true);
            }
        }

        else
        {
            // Owned: save and highlight the truck.
            PlayerPrefs.SetInt("vehicle", 1);

            van.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
            truck.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            pickuptruck.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
        }

    }

    public void PickUpTruck()
    {
        // Same flow as Truck at 3000 coins: 2500 coins opens the not-enough panel, 3000 opens the
        // enough panel.
        if (PlayerPrefs.GetInt("PickUpTruck") != 1)
        {
            price = 3000;
            vehicle = 2;
            if (PlayerPrefs.GetInt("YourTotalScore") >= price)
            {
                EnoughCoinsUnLockBg.SetActive(true);
            }
            else
            {
                DoNotEnoughCoinsUnLockBg.SetActive(true);
            }
        }

        else
        {
            PlayerPrefs.SetInt("vehicle", 2);

            van.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
            truck.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
            pickuptruck.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }

    }

    public void Next()
    {
		audio.PlayOneShot(OnButtonClick);
        Application.LoadLevel(2);
    }

    public void Back()
    {
		audio.PlayOneShot(OnButtonClick);
        Application.LoadLevel(0);
    }
    public void Setting()
    {
		audio.PlayOneShot(OnButtonClick);
        setting.SetActive(true);
    }
    public void GetCoins()
    {
		audio.PlayOneShot(OnButtonClick);
        GetFreeCoinsBg.SetActive(true);
    }


    public void UnLock()
    {
        audio.PlayOneShot(OnButtonClick);
        // Re-checks the balance against the price set by the last handler. With 6000 coins and the
        // truck pending, 1000 remain, and the truck is flagged owned, unlocked and selected.
        if (PlayerPrefs.GetInt("YourTotalScore") >= price)
        {
            Debug.Log("you have enough Coins to buy this");
            PlayerPrefs.SetInt("YourTotalScore", PlayerPrefs.GetInt("YourTotalScore") - price);

            // Any value other than 2 takes the truck branch, matching vehicle = 1 from Truck and
            // ClickOnTruckLock.
            if (vehicle == 2)
            {
                PlayerPrefs.SetInt("PickUpTruck", 1);
                LockPickUpTruck.SetActive(false);

                van.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
                truck.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
                pickuptruck.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            }

            else
            {
                PlayerPrefs.SetInt("Truck", 1);
                LockTruck.SetActive(false);

                van.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
                truck.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                pickuptruck.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
            }

            // Saves the bought vehicle as the current choice, agreeing with the scale just
            // applied.
            PlayerPrefs.SetInt("vehicle", vehicle);
            EnoughCoinsUnLockBg.SetActive(false);

        }
        else
        {
            Debug.Log("you have not enough Coins");
            // Without enough coins nothing is charged; both purchase panels are just closed.
            EnoughCoinsUnLockBg.SetActive(false);
            DoNotEnoughCoinsUnLockBg.SetActive(false);
        }
    }

    /// <summary>
    /// Closes every popup panel; the pending price and vehicle stay set until the next handler
    /// overwrites them.
    /// </summary>
    public void Cross()
    {
        audio.PlayOneShot(OnButtonClick);
        GetFreeCoinsBg.SetActive(false);
        EnoughCoinsUnLockBg.SetActive(false);
        DoNotEnoughCoinsUnLockBg.SetActive(false);
    }

    /// <summary>
    /// Same preparation as PickUpTruck's unowned branch, but it plays the click sound and skips the
    /// owned check.
    /// </summary>
    public void ClickOnPickUpLock()
    {
        audio.PlayOneShot(OnButtonClick);
        price = 3000;
        vehicle = 2;
        if (PlayerPrefs.GetInt("YourTotalScore") >= price)
        {
            EnoughCoinsUnLockBg.SetActive(true);
        }
        else
        {
            DoNotEnoughCoinsUnLockBg.SetActive(true);
        }

    }

    /// <summary>
    /// Truck counterpart of ClickOnPickUpLock at 5000 coins.
    /// </summary>
    public void ClickOnTruckLock()
    {
        audio.PlayOneShot(OnButtonClick);
        price = 5000;
        vehicle = 1;
        if (PlayerPrefs.GetInt("YourTotalScore") >= price)
        {
            EnoughCoinsUnLockBg.SetActive(true);
        }
        else
        {
            DoNotEnoughCoinsUnLockBg.SetActive(true);
        }

    }

    /// <summary>
    /// Only closes the free-coins panel; no coins are added here.
    /// </summary>
    public void GetFreeCoin()
    {
		audio.PlayOneShot(OnButtonClick);
        GetFreeCoinsBg.SetActive(false);
    }

    /// <summary>
    /// Steering, Accelerometer and LeftRight store control modes 2, 1 and 0 in "setting" and close
    /// the settings panel.
    /// </summary>
    public void Steering()
    {
		audio.PlayOneShot(OnButtonClick);
        PlayerPrefs.SetInt("setting", 2);
        setting.SetActive(false);
    }


    public void Accelerometer()
    {
		audio.PlayOneShot(OnButtonClick);
        PlayerPrefs.SetInt("setting", 1);
        setting.SetActive(false);
    }

    public void LeftRight()
    {
		audio.PlayOneShot(OnButtonClick);
        PlayerPrefs.SetInt("setting", 0);
        setting.SetActive(false);
    }
}
