/*
 * Keeps a stack of open panels in panelsList and maps the Escape key onto it. With panels open,
 * the top one is popped through ClosePanel; otherwise backKeyEvent is raised for whatever listens,
 * such as GameManager opening settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackManager : SingletonGameObject<BackManager>
{


    public List<PanelBase> panelsList;

    public delegate void Alert();
    public static event Alert backKeyEvent;

    void Start()
    {

    }

    int GetCountOpenPanels
    {
        get
        {
            return panelsList.Count;
        }
    }

    /// <summary>
    /// There is no duplicate check, so a panel added twice takes two Escape presses to leave the
    /// list.
    /// </summary>
    public void OpenPanel(PanelBase _currentPanel)
    {
        panelsList.Add(_currentPanel);
    }
    /// <summary>
    /// Only settings panels are actually closed here; other types are just dropped from the stack.
    /// A null top entry is dropped too.
    /// </summary>
    public void ClosePanel()
    {
        // Indexes Count - 1, so callers need at least one entry; Update checks the count before
        // calling.
        if (panelsList[GetCountOpenPanels - 1] != null)
        {
            typeWindow type = panelsList[GetCountOpenPanels - 1].typeCurrentWindow;

            switch (type)
            {
                case typeWindow.settingsPanel:
                    panelsList[GetCountOpenPanels - 1].ClosePanel();
                    break;
                default:
                    break;
            }
        }
        RemovePanelFromList();

    }
    public void RemovePanelFromList()
    {
        panelsList.RemoveAt(GetCountOpenPanels - 1);
    }
    public void RemoveAllPanelsFromList()
    {
        if (GetCountOpenPanels > 0)
        {
            // Walks from the end so each RemoveAt drops the last item without shifting the rest.
            for (int i = GetCountOpenPanels - 1; i >= 0; i--)
            {
                panelsList.RemoveAt(i);
            }
        }
    }
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GetCountOpenPanels > 0)
            {
                ClosePanel();
            }
            else if (backKeyEvent != null)
            {
                backKeyEvent();
            }
        }
    }


}
