/*
 * Base class for UI panels whose visibility is driven by the FadeUIGroup on the same GameObject.
 * Opening fades the panel in, and can first wait DelayCount seconds in a coroutine; closing fades
 * it out. Both directions pass useFastTransiotion to the fader. Subclasses override the empty
 * lifecycle hooks and Init. IsVisible counts a panel as visible when it is open or still fading
 * in.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;




[RequireComponent(typeof(FadeUIGroup))]
public class PanelBase : MonoBehaviour {

    [Header("BASE PANEL ELEMENTS")]
    public FadeUIGroup fadeManager;

    public bool useFastTransiotion;
    public typeWindow typeCurrentWindow;
    public UnityEvent EcsAction;
    public bool isDelayToShow;
    public float DelayCount = 1f;

    public virtual void OnEnable()
    {
        
    }
    public virtual void OnDisable()
    {

    }
    public virtual void Awake()
    {

    }
    public virtual void Start()
    {
        
    }
    public virtual void Init()
    {

    }

    #region Methods

    /// <summary>
    /// A panel that is still fading in already counts as visible, so ExecuteExcAction works on it
    /// during the fade.
    /// </summary>
    public bool IsVisible()
    {
        if (fadeManager.Status == FadeUIGroup.FadeInOut.Open ||
            fadeManager.Status == FadeUIGroup.FadeInOut.FadeIn) return true;

        return false;
    }

    [ContextMenu("ForceOpenPanel")]
    public void ForceOpenPanel()
    {
        SetOnVisible();
    }

    public virtual void OpenPanel()
    {
        // ClosePanel does not stop the delay coroutine, so a panel closed within DelayCount
        // seconds of OpenPanel still fades in when the delay ends.
        if(isDelayToShow)
        {
            StartCoroutine(IE_DelayToShow());
        }
        else
        {
            SetOnVisible();
        }
       
    }

    IEnumerator IE_DelayToShow()
    {
        yield return new WaitForSeconds(DelayCount);
        SetOnVisible();
    }

    [ContextMenu("ClosePanel")]
    public virtual void ClosePanel()
    {
        SetOffVisible();       
    }
    

    private void SetOnVisible()
    {
        fadeManager.FadeIn(useFastTransiotion);
    }

    private void SetOffVisible()
    {
        fadeManager.FadeOut(useFastTransiotion);
    }

    public void ExecuteExcAction()
    {
        // The action runs only while the panel is open or fading in, so a call on a hidden or
        // closing panel does nothing.
        if (EcsAction != null && IsVisible())
            EcsAction.Invoke();
    }

    public void SetPanelScale(float scale)
    {
        gameObject.transform.localScale = Vector3.one * scale;
    }

    public void FireButtonClick(Button button)
    {
        if (button)
            button.onClick.Invoke();
    }

    #endregion
}
