using UnityEngine;
using UnityEngine.SceneManagement;

public class Menus : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioSource;

    private void Awake()
    {
        // Keeps this object and its audio source alive across scene loads, so the click sound
        // started by StartGame is not cut off when the scene changes.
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
