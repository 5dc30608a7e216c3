/*
 * Confirmation dialog for quitting: Yes sets a flag that Update turns into Application.Quit on the
 * next frame, while No closes the dialog and restores the main screen.
 */
using UnityEngine;

public class ExitGame : UIScreen {

    [SerializeField]
    public GameObject ExitScreen;

    [SerializeField]
    public GameObject Blurbg;
    public RectTransform MainScreen;

    void Start()
    {

        ExitScreen.SetActive(false);
    }

    bool exit;

    private void Update()
    {
        if (exit)
        {
            Application.Quit();
        }
    }

    public void Yes()
    {
        exit = true;
    }

    public void No()
    {
        UIScreenMain.instance.ExpandBG();
        GetComponent<UIController>().Hide();
        Blurbg.SetActive(false);
    }
}
