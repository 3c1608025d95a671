using UnityEngine;

/// <summary>
/// Shows or hides the event panel and destroys this menu object on close; the panel starts hidden.
/// </summary>
public class menu_fame : MonoBehaviour {

    public GameObject eventPanel;


    // Use this for initialization
    void Start()
    {
        eventPanel.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

    }

    void btn_event()
    {
        eventPanel.SetActive(true);
    }

    private void btn_closeEvent()
    {
        eventPanel.SetActive(false);
    }

    void btn_close()
    {
        Destroy(this.gameObject);
    }
}
