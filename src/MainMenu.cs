/*
 * Main menu buttons each play the click sound, then load scene 1, open a store page, or quit;
 * Escape also quits.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public AudioClip OnButtonClick;
    public AudioSource audio;
    // Use this for initialization
    void Start()
    {
        // Restores normal speed, so a time scale left at 0 by an earlier scene does not carry into
        // the menu.
        Time.timeScale = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void Play()
    {
        audio.PlayOneShot(OnButtonClick);
        Application.LoadLevel(1);
    }
    public void MoreGames()
    {
        audio.PlayOneShot(OnButtonClick);
       
          Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void Exit()
    {
        audio.PlayOneShot(OnButtonClick);
        Application.Quit();
    }



}
