using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// UI methods
/// </summary>
public class UiController : MonoBehaviour
{
    void Start()
    {




    }

    public void nextlevel() 
    {
        // if level 30 or more is done
        if (PlayerPrefs.GetInt("level") >= 30)
        {
            // Past level 30 the counter keeps rising while a random scene 1 to 30 is loaded.
            PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
            SceneManager.LoadScene(Random.Range(1, 31));
        }
        else
        {
            // Up to 30 the level number follows the build index, so scenes must be ordered in the
            // build.
            PlayerPrefs.SetInt("level", SceneManager.GetActiveScene().buildIndex + 1); // defining level key value 1...30
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }




    void Update()
    {
   
    }
    /// <summary>
    /// Continue method to use when player lose
    /// </summary>
    public void ContinueGame()
    {
        // Relies on an object named exactly player being active in the scene.
        GameObject.Find("player").GetComponent<playercontrol>().contiue();
    }

    public void restartlevel()
    {
        // Reloads the current scene, resetting all bots and counters.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
