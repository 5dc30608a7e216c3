/*
 * Starts hidden; when OnShowing is called it activates itself and its blur backdrop, and OnClose
 * plays a tap sound and hides both again.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyPuzzleComplete : UIScreen
{
 
    [SerializeField]
    private GameObject blurbg;

    void Start()
    {
        gameObject.SetActive(false);
    }
    public override void OnShowing(object data)
    {
        gameObject.SetActive(true);
        blurbg.SetActive(true);
    }
    void Update()
    {
      
    }
 


    public void OnClose()
    {
        SoundManager.instance.PlayTap();
        blurbg.SetActive(false);
        gameObject.SetActive(false);
    }

 
}
