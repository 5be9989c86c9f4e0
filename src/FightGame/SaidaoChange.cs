/*
 * Defines two change levels and a delegate that receives one of them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public enum SaidaoChangeLev
{
    Lv_01,
    Lv_02
}

namespace FightGame
{
    public delegate void SaidaoChangeStartEndCompled(SaidaoChangeLev changeLev);
}
