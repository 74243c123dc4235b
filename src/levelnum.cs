using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Показ уровня на интерфейсе ingame
/// </summary>
public class levelnum : MonoBehaviour
{
    public Text levelnum1; // first
    public Text levelnum2; // second


    void Start()
    { 

    }

    void Update()
    {
        // Shows the stored level and the next one, for example 7 and 8.
        levelnum1.text = PlayerPrefs.GetInt("level").ToString();
        levelnum2.text = (PlayerPrefs.GetInt("level") + 1).ToString();

    }
}
