/*
 * Swaps two images while pressed: a pointer press shows VitClick and hides VitNoClick, and the
 * release shows VitNoClick again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VitClickButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public GameObject VitNoClick;
	public GameObject VitClick;

	void IPointerDownHandler.OnPointerDown(PointerEventData eventData) {
		VitClick.SetActive(true);
		VitNoClick.SetActive(false);
	}

	public void OnPointerUp(PointerEventData eventData) {
		VitClick.SetActive(false);
		VitNoClick.SetActive(true);
	}
}
