using UnityEngine;
using UnityEngine.UI;
using System.Collections;

//Only linked to the Main Menu Scene
//This handles the interactions with the GUI in the Main Menu Scene

public class MenuHandlerMainMenu : MonoBehaviour
{
    // limit the objects in a scene to have an instance of MenuHandlerMainMenu
    private static MenuHandlerMainMenu _Instance;
    //and then check to see one exists by using 'Instance'
    public static MenuHandlerMainMenu Instance
    {
        get
        {
            //if we havent got one, then find it
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<MenuHandlerMainMenu>();
            }
            return _Instance;
        }
    }

    public Text coinsLabel;

    //Menus
    public GameObject backgroundMenu;
    public GameObject entranceMenu;
    public GameObject optionsMenu;
    public GameObject exitMenu;
    public GameObject graphicsMenu;
    public GameObject gameTypeMenu;
    public GameObject selectVehicleMenu;
    public GameObject showroom;
    public GameObject freeRideStagesMenu;
    public GameObject parkingStagesMenu;
    public GameObject getCoinsMenu;
    public GameObject loadingMenu;
    public GameObject achievementsMenu;
    public GameObject logoTitle;

    //variaveis relacionadas às opções do player
    public bool optionsMenuOn;
    public bool exitMenuOn;
    public bool graphicsMenuOn;
    public bool showroomMenuOn;
    public bool soundsOn;

    //sprites dos botões de som
    public Image soundSprite;
    public Sprite soundsONSprite;
    public Sprite soundsOFFSprite;

    public AudioSource musicSource;

    //retorna o quantidade de coins que o player tem
    public int playerCoins
    {
        get
        {
            return PlayerPrefs.GetInt("PlayerCoins");
        }
    }


    //when the menu is entered - not the App - just the menu
    void Start()
    {
        //to make sure we never have values we dont want
        Time.timeScale = 1;
        Application.targetFrameRate = 60;

        //verifica se o player já possui coins salvos
        if (!PlayerPrefs.HasKey("PlayerCoins"))
        {
            PlayerPrefs.SetInt("PlayerCoins", 0);
        }

        //se o player não escolheu nenhum som, liga o som
        if (!PlayerPrefs.HasKey("PlayerVolume"))
        {
            PlayerPrefs.SetInt("PlayerVolume", 1);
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

    void Update()
    {
        DisplayingGUI();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            StartCoroutine(ShowExitDelayed());
        }
    }

    /** Mostra a tela para confirmar se o player quer sair do jogo **/
    IEnumerator ShowExitDelayed()
    {
        entranceMenu.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        EnableMenu(exitMenu);
    }


    //habilita o menu que é passado por parâmetro
    public void EnableMenu(GameObject activeMenu)
    {
        entranceMenu.SetActive(false);
        optionsMenu.SetActive(false);
        
        graphicsMenu.SetActive(false);
        gameTypeMenu.SetActive(false);
        selectVehicleMenu.SetActive(false);
        freeRideStagesMenu.SetActive(false);
        parkingStagesMenu.SetActive(false);
        getCoinsMenu.SetActive(false);
        loadingMenu.SetActive(false);
        achievementsMenu.SetActive(false);
        exitMenu.SetActive(false);
        

        activeMenu.SetActive(true);
    }

    public void OptionsMenu()
    {
        // //caso as opções não estejam ativas, as ativará
        if (!optionsMenuOn)
        {
            optionsMenu.SetActive(true);
            optionsMenuOn = true;

            graphicsMenu.SetActive(false);
            graphicsMenuOn = false;
        }
        else
        {
            optionsMenu.SetActive(false);
            optionsMenuOn = false;
        }
    }

    public void ExitMenu()
    {
        if (!exitMenuOn)
        {
            exitMenu.SetActive(true);
            exitMenuOn = true;
        }
        else
        {
            exitMenu.SetActive(false);
            exitMenuOn = false;
        }
    }

    public void GraphicsMenu()
    {
        // //caso as opções não estejam ativas, as ativará
        if (!graphicsMenuOn)
        {
            logoTitle.SetActive(false);

            graphicsMenu.SetActive(true);
            graphicsMenuOn = true;

            optionsMenu.SetActive(false);
            optionsMenuOn = false;
        }
        else
        {
            logoTitle.SetActive(true);

            graphicsMenu.SetActive(false);
            graphicsMenuOn = false;
        }
    }

    //ativa e desativa o som
    public void EnableSound()
    {
        if (PlayerPrefs.GetInt("PlayerVolume") == 0)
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

    //habilita o menu de backgrounds
    public void EnableBackground()
    {
        backgroundMenu.SetActive(true);
    }
    //Desabilita o menu de backgrounds
    public void DisableBackground()
    {
        backgroundMenu.SetActive(false);
    }


    //habilitar menu de showroom
    public void ShowroomMenu()
    {
        //caso as opções não estejam ativas, as ativará
        if (!showroomMenuOn)
        {
            showroom.SetActive(true);
            showroomMenuOn = true;

            Showroom.Instance.SpawnCar();
        }
        else
        {
            showroom.SetActive(false);
            showroomMenuOn = false;
        }
    }

    //Salva o carro selecionado
    public void SelectCar(int carIndex)
    {
        PlayerPrefs.SetInt("CarIndex", carIndex);
    }

    /** Salva a scena selecionada **/
    public void SelectScene(string selectedLevelIndex)
    {
        PlayerPrefs.SetString("SceneIndex", selectedLevelIndex);
        SetLevelStringName(selectedLevelIndex);
        Debug.Log(selectedLevelIndex);
    }

    /** Salva o nome do selected Level **/
    public void SetLevelStringName(string name){
        PlayerPrefs.SetString("SelectedLevelGameObjectName", name);
    }


    /** Inicia a cena prévia do jogo **/
    public void StartScene()
    {
        string sceneName = PlayerPrefs.GetString("SceneIndex");
        StartCoroutine( startSceneDelayed( sceneName ) );
    }

    /** Inicia a cene do jogo, com um delay de 1 segundo **/
    IEnumerator startSceneDelayed(string selectedLevelName)
    {
        yield return new WaitForSeconds(1);
        Application.LoadLevel(selectedLevelName);
    }

    //Atualiza os dados que estão sendo exibidos na tela
    public void DisplayingGUI()
    {
        if(coinsLabel.text != playerCoins.ToString())
        {
            coinsLabel.text = (playerCoins).ToString();
        }
    }

    /** Muda os gráficos do jogo **/
    public void LowGraphics()
    {
        QualitySettings.SetQualityLevel(0);
    }

    public void MedGraphics()
    {
        QualitySettings.SetQualityLevel(3);
    }

    public void HighGraphics()
    {
        QualitySettings.SetQualityLevel(5);
    }

    /** Adiciona a recompensa de coins para o player **/
    public void EarnVirtualItem(bool successful)
    {
        if (successful){
            PlayerPrefs.SetInt("PlayerCoins", playerCoins + 1500);
        }
    }

    /** Sai do jogo **/
    public void Exit()
    {
        Application.Quit();
    }

    /** Abre url **/
    public void OpenURL(string mgURL)
    {
        Application.OpenURL(mgURL);
    }
}
