/*
 * Switches between menu panels by turning GameObjects on and off. SwitchMenu shows the level
 * selection panel, hides one panel and both arrows, and shows the back and home buttons.
 * BackToGameplaySelection shows the same panel while hiding three others and the back button. Both
 * do nothing while the selection panel is already active in the hierarchy.
 */
using UnityEngine;

public class LevelSelector : MonoBehaviour {

    public GameObject LevelSelectionPanel;
    public GameObject PanelToHide;
    public GameObject PanelToHide1;
    public GameObject PanelToHide2;
    public GameObject PanelToHide3;
    public GameObject BackButton;
    public GameObject HomeButton;
    public GameObject Arrow1;
    public GameObject Arrow2;
   
    void Start ()
    {       
    }
   
    void Update () {
    }

    public void SwitchMenu()
    {
        if (!LevelSelectionPanel.activeInHierarchy)
        {
            LevelSelectionPanel.gameObject.SetActive(true);
            PanelToHide.gameObject.SetActive(false);
            BackButton.gameObject.SetActive(true);
            HomeButton.gameObject.SetActive(true);
            Arrow1.gameObject.SetActive(false);
            Arrow2.gameObject.SetActive(false);
        }
    }

    public void BackToGameplaySelection()
    {
        if (!LevelSelectionPanel.activeInHierarchy)
        {
            LevelSelectionPanel.gameObject.SetActive(true);
            PanelToHide1.gameObject.SetActive(false);
            PanelToHide2.gameObject.SetActive(false);
            PanelToHide3.gameObject.SetActive(false);
            BackButton.gameObject.SetActive(false);
        }
    }

}
