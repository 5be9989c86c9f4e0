/*
 * Shows a pressed look while a pointer is held: VitRegenClick on press and VitRegenNoClick on
 * release, with the other one hidden each time.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VitRegenClickButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public GameObject VitRegenNoClick;
	public GameObject VitRegenClick;

	void IPointerDownHandler.OnPointerDown(PointerEventData eventData) {
		VitRegenClick.SetActive(true);
		VitRegenNoClick.SetActive(false);
	}

	public void OnPointerUp(PointerEventData eventData) {
		VitRegenClick.SetActive(false);
		VitRegenNoClick.SetActive(true);
	}
}
