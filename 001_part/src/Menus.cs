using UnityEngine;
using UnityEngine.SceneManagement;

public class Menus : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioSource;
    private static Menus instance;

    private void Awake()
    {
        // Keeps this object and its audio source alive across scene loads, so the click sound
        // started by StartGame is not cut off when the scene changes. The menu kept from an
        // earlier visit to MainMenu gives way to the new one.
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        // Escape quits from any scene, since this object persists after loading.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            QuitGame();
        }
    }

    public void StartGame()
    {
        audioSource.Play();
        SceneManager.LoadScene("SampleScene");
    }

    public void QuitGame()
    {
        audioSource.Play();
        Application.Quit();
    }
}
