/*
 * Runs level selection: Escape returns to the previous scene in build order, and GamePlay stores
 * the level indexed by the saved "OpenLevels" value in the shared LevelManager instance, then
 * loads scene 3. That static instance is what carries the choice into the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
    public GameObject next;
    public Text LevelNumberText;
    public GameObject Loading;
    public GameObject setting;
    public GameObject GetFreeCoinsBg;
    public GameObject EnoughCoinsUnLockBg;
    public GameObject DoNotEnoughCoinsUnLockBg;

    public GameObject residentail;
    public GameObject skyscrapers;
    public GameObject lakeside;


    public GameObject LockSkyScrapers;
    public GameObject LockLakeSide;

    private int levelsLenght;
    private int price;
    private int environment;
    public LevelManager[] levels;
    public Text coins;
    public Text UnLockText;
    public Text PriceText;
    public AudioClip OnButtonClick;
    public AudioSource audio;
    // Use this for initialization
    void Start()
    {
        // When the saved count equals 20 it is replaced by a random value; the int overload of
        // Random.Range excludes its upper bound, so the result is 9 to 18.
        if (PlayerPrefs.GetInt("OpenLevels") == 20)
        {
            PlayerPrefs.SetInt("OpenLevels", Random.Range(9, 19));
        }
        levelsLenght = levels.Length;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }


        for (int levelNum = 0; levelNum < PlayerPrefs.GetInt("OpenLevels"); levelNum++)
        {
        }
    }


    public void GamePlay()
    {
        LevelManager.Instance.currentLevel = levels[PlayerPrefs.GetInt("OpenLevels")];
        LevelManager.Instance.LevelNumber = PlayerPrefs.GetInt("OpenLevels");
        Loading.SetActive(true);
        Application.LoadLevel(3);

        Loading.SetActive(true);

    }



}
