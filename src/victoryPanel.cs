/*
 * Victory screen whose Close plays a sound, marks a UI click in GameState, opens the settle UI and
 * closes this panel.
 */
using FightGame;
using UnityEngine;
using UnityEngine.UI;
using BDFramework;
using BDFramework.Core;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class VictoryPanel : MonoBehaviour {
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void Close() {
        Sound.I.PlaySound("button");
        GameState.m_ClickUI = ClickUI.CLICK;
        UI.I.ShowUI(UIName.SettleUI);
        UI.I.CloseUI(UIName.VictoryPanel);
    }

}
