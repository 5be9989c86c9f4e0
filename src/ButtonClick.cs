/*
 * Shows the pressed-button object while the pointer is held down and hides the idle one. Releasing
 * the pointer swaps them back.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// 未按下loo
    /// </summary>
    public GameObject AttackNoClick;
    /// <summary>
    /// 按下动画loo
    /// </summary>
    public GameObject AttackClick;

    #region Public Methods
    public void OnPointerUp(PointerEventData eventData)
    {
        AttackClick.SetActive(false);
        AttackNoClick.SetActive(true);
    }

    /// <summary>
    /// Implemented explicitly, so it can only be called through IPointerDownHandler, which is how
    /// the event system reaches it.
    /// </summary>
    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        AttackClick.SetActive(true);
        AttackNoClick.SetActive(false);
    }

    #endregion
}
