using UnityEngine;
using UnityEngine.UI;
using System.Collections;

//Only linked to the Game Scene
//This handles the interactions with the GUI in the Game Scene

public class MenuHandlerGameplay : MonoBehaviour
{
    // limit the objects in a scene to have an instance of MenuHandlerGameplay
    private static MenuHandlerGameplay _Instance;
    //and then check to see one exists by using 'Instance'
    public static MenuHandlerGameplay Instance
    {
        get
        {
            //if we havent got one, then find it
            if (_Instance == null) {
                _Instance = FindObjectOfType<MenuHandlerGameplay>();
            }
            return _Instance;
        }
    }

    public Slider totalEnergyBar;
    public Slider totalHPBar;
    public Text totalPointsLabel;
    public Animator overSpeedBar;
    public Text coinsNumberLabel;
    public Text ringsNumberLabel;

    public GameObject gameplayCanvas;
    public GameObject gameoverCanvas;
    public GameObject gamewinCanvas;
    public GameObject loadingCanvas;
    public GameObject exitMenu;

    public AudioClip batterySFX;
    public AudioClip coinsSFX;
    public AudioClip lowBatterySFX;

    public GameObject optionsMenu;
    public bool optionsMenuOn;

    public bool exitMenuOn;

    public bool soundsOn;
    public Image soundSprite;
    public Sprite soundsONSprite;
    public Sprite soundsOFFSprite;

    //when the level has started
    void Start()
    {
		if(GameObject.Find("GameManagers") != null){
        	Time.timeScale = GameManager.I.globalTimeScale;
        } else {
			Time.timeScale = 1;
		}

        //se o player não escolheu nenhum som, liga o som
        if (!PlayerPrefs.HasKey("PlayerVolume"))
        {
            soundsOn = true;
        }//se o player escolheu, faz o booleano baseado na escolha do player e zera ou deixa o volume
        else if(PlayerPrefs.GetInt("PlayerVolume") == 0)
        {
            AudioListener.volume = 0;
            soundSprite.sprite = soundsOFFSprite;
            soundsOn = false;
        } else
        {
            AudioListener.volume = 1;
            soundSprite.sprite = soundsONSprite;
            soundsOn = true;
        }
    }

    //habilita o menu que é passado pelo parâmetro
    public void EnableMenu(GameObject activeMenu)
    {
        if (activeMenu == null)
        {
            optionsMenu.SetActive(false);
        }
        else
        {
            optionsMenu.SetActive(false);
            
            loadingCanvas.SetActive(false);
            exitMenu.SetActive(false);

            gameplayCanvas.SetActive(false);

            activeMenu.SetActive(true);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameManager.I.inGame)
            {
                StartCoroutine(ShowExitDelayed());
            }
        }
    }

    IEnumerator ShowExitDelayed()
    {
        yield return new WaitForSeconds(0.2f);
        EnableMenu(exitMenu);
    }

    //desabilita o menu passado por parâmetro
    public void DisableMenu(GameObject activeMenu)
    {
        activeMenu.SetActive(false);
    }

    //congela o jogo
    public void FreezeGame()
    {
        AudioSource[] objects = GameObject.FindObjectsOfType<AudioSource>();

        Time.timeScale = 0;

        foreach (AudioSource s in objects)
        {
            if(s.GetComponent<Soundtracks>() == null)
            {
                s.enabled = false;
            }
        }
    }

    //descongela o jogo
    public void UnFreezeGame()
    {
        AudioSource[] objects = GameObject.FindObjectsOfType<AudioSource>();

		Time.timeScale = GameManager.I.globalTimeScale;

        foreach (AudioSource s in objects)
        {
            if (s.GetComponent<Soundtracks>() == null)
            {
                s.enabled = true;
            }
        }

        optionsMenuOn = false;
    }

    public void OptionsMenu()
    {
        AudioSource[] objects = GameObject.FindObjectsOfType<AudioSource>();

        //caso as opções não estejam ativas, as ativará
        if (!optionsMenuOn)
        {
            EnableMenu(optionsMenu);

            Time.timeScale = 0;
            optionsMenuOn = true;

            foreach (AudioSource s in objects)
            {
                if (s.GetComponent<Soundtracks>() == null)
                {
                    s.enabled = false;
                }
            }
        }
        else
        {
            EnableMenu(null);

            if (GameObject.Find("GameManagers") != null) {
				Time.timeScale = GameManager.I.globalTimeScale;
			} else {
				Time.timeScale = 1;
			}
            optionsMenu.SetActive(false);
            optionsMenuOn = false;

            foreach (AudioSource s in objects)
            {
                if (s.GetComponent<Soundtracks>() == null)
                {
                    s.enabled = true;
                }
            }
        }
    }

    //ativa e desativa o som
    public void EnableSound()
    {
        if (PlayerPrefs.GetInt("PlayerVolume", 1) == 0)
        {
            PlayerPrefs.SetInt("PlayerVolume", 1);
            AudioListener.volume = 1;
            soundSprite.sprite = soundsONSprite;
            soundsOn = true;
        }
        else
        {
            PlayerPrefs.SetInt("PlayerVolume", 0);
            AudioListener.volume = 0;
            soundSprite.sprite = soundsOFFSprite;
            soundsOn = false;
        }
    }

    //reseta a posição do carro
    public void ResetCar()
    {
        SceneVehicleSpawner spawner = FindObjectOfType<SceneVehicleSpawner>();
        GameObject.FindGameObjectWithTag("Player").transform.position = spawner.transform.position;
        GameObject.FindGameObjectWithTag("Player").transform.rotation = spawner.transform.rotation;
    }
    //restarta a scene
    public void RestartScene()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
    //retorna ao MainMenu
    public void MainMenu()
    {
        Application.LoadLevel(0);
    }
    //abre as urls, caso tenham colocado será utilizado
    public void OpenURL(string mgURL)
    {
        Application.OpenURL(mgURL);
    }
    //fecha o jogo
    public void Exit()
    {
        Application.Quit();
    }
}
