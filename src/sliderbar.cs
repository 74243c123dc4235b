using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Usage of slider bar which is shows number of killed bots.
/// </summary>
public class sliderbar : MonoBehaviour
{
    /// <summary>
    /// Count of assigned bots
    /// </summary>
    public int countofbots;
    /// <summary>
    /// Count of killed bots
    /// </summary>
    int diedbots;
    /// <summary>
    /// Panel shown when all bots are killed
    /// </summary>
    public GameObject winpanel; 
    /// <summary>
    /// Main platforms of the level; nothing in this script uses them.
    /// </summary>
    public GameObject[] mainplatform;
    public Slider progressSlider; // slider bar



    void Start()
    {
        progressSlider = this.GetComponent<Slider>();
        countofbots = 0;
        winpanel.SetActive(false);


    }

    void Update()
    {

   
 
      

    }
    public void addmaxbotcount()
    {
        countofbots++;
        progressSlider.maxValue = countofbots;
    }
    public void diedbotcount()
    {
        diedbots++;
        GetComponent<Slider>().value = diedbots;
        // Equality check; with no bots registered, the first kill would not match zero.
        if (diedbots == countofbots)
        {
            winpanel.SetActive(true); // opening winpanell
        }
    }



}
