/*
 * Base class for popups that are shown and hidden by switching a CanvasGroup between fully visible
 * and interactive, and fully transparent and click-through. An optional Animator can cross-fade to
 * an "Open" or "Close" state. Start turns useAnimator off when no Animator is assigned.
 */
using UnityEngine;
using UnityEngine.Events;




[RequireComponent(typeof(CanvasGroup))]
public class PopupBase : MonoBehaviour {

    [Header("BASE Popup ELEMENTS")]
    public CanvasGroup fadeManager;

    public Animator animator;

    public bool useAnimator;

	void Start () 
    {
		if(animator == null) useAnimator = false;
	}

    #region Methods

    public bool IsVisible()
    {
        // The exact comparison with 1 works because SetOnVisible assigns exactly 1; any partial
        // alpha set elsewhere counts as hidden.
        if (fadeManager.alpha == 1) return true;
        return false;
    }

    [ContextMenu("ForceOpenPopup")]
    public void ForceOpenPopup()
    {
        SetOnVisible();
    }

    [ContextMenu("OpenPopup")]
    public virtual void OpenPopup()
    {
        SetOnVisible();
    }

    [ContextMenu("ClosePopup")]
    public virtual void ClosePopup()
    {
        SetOffVisible();       
    }

    

    private void SetOnVisible()
    {
        fadeManager.alpha = 1;
        fadeManager.interactable = true;
        fadeManager.blocksRaycasts = true;

        // A transition time of zero jumps to the named state immediately instead of blending.
        if (animator != null && useAnimator)
            animator.CrossFade("Open", 0);
    }

    private void SetOffVisible()
    {
        fadeManager.alpha = 0;
        fadeManager.interactable = false;
        fadeManager.blocksRaycasts = false;

        if (animator != null && useAnimator)
            animator.CrossFade("Close", 0);
    }

    #endregion
}
