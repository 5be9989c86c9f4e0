/*
 * Each frame, finds where the camera's view corners meet a fixed depth plane and moves four marker
 * objects and four UI images to those spots. ChangeCamera moves the camera along Z to a level
 * taken from config and, once the move has finished, records the new Z and reports the level to
 * StageMgr.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using FightGame;
using UnityEngine;

public class TestCameraFourConners : MonoBehaviour
{
    public RectTransform RectF;
    public Transform[] Cubes;
    public RectTransform[] Images;

    [HideInInspector]
    public Vector3[] EndConners;
    [HideInInspector]
    public Vector3[] EndVortPortConers;
    private Camera mCamera;
    private Vector3[] Coners;
    private SaidaoChangeLev Curlev = SaidaoChangeLev.Lv_01;
    [HideInInspector]
    public float CurZ;
    private float Move_Level_01 = -150f;
    private float Move_Level_02 = -200f;
    private Vector2 localPos;
    float distanc = 200f;
    float discom = 210f;
    private void Awake()
    {
        mCamera = transform.GetComponent<Camera>();
        Coners = new Vector3[4];

        EndConners = new Vector3[4];
        EndVortPortConers = new Vector3[4];
        Move_Level_01 = BDFramework.Config.I.GameTables.TbSystermSet.CameraKuozhang01;
        Move_Level_02 = BDFramework.Config.I.GameTables.TbSystermSet.CameraKuozhang02;
        CurZ = mCamera.transform.position.z;
    }


    IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        yield return null;
    }

    void Update()
    {
        Vector3 camPos = mCamera.transform.position;
        // Distance from the camera to the plane at world Z discom; a camera at Z -150 gives 210 -
        // (-150) = 360.
        distanc = discom - camPos.z;
        mCamera.CalculateFrustumCorners (new Rect (0, 0, 1, 1), distanc, Camera.MonoOrStereoscopicEye.Mono, Coners);
        int i = -1;
        foreach (var item in Coners)
        {
            i++;
            // TransformVector applies only the camera's rotation and scale, not its position; Z is
            // then forced onto the plane.
            Vector3 endpos = mCamera.transform.TransformVector(item);
            endpos.z = discom;
            // Cubes and Images need at least four entries, one per corner in
            // CalculateFrustumCorners order.
            Cubes[i].position = endpos;
            Vector3 screenPos = Camera.main.WorldToScreenPoint(endpos);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(RectF,
                screenPos, mCamera, out localPos);
            EndVortPortConers[i] = localPos;
            Images[i].anchoredPosition = localPos;
        }
    }

    public void ChangeCamera(SaidaoChangeLev state)
    {
        Curlev = state;
        // A level other than Lv_01 or Lv_02 is stored in Curlev but moves nothing and sends no
        // message.
        switch (state)
        {
            case SaidaoChangeLev.Lv_01:
                ChangeCameraZ(Move_Level_01);
                break;
            case SaidaoChangeLev.Lv_02:
                ChangeCameraZ(Move_Level_02);
                break;
        }
    }

    void ChangeCameraZ(float newz)
    {
        transform.DOMoveZ(newz, 0.4f).SetEase(Ease.InOutQuad);
        StartCoroutine(WaitSendCameraMsg());
    }

    IEnumerator WaitSendCameraMsg()
    {
        // 0.41 s outlasts the 0.4 s tween, so CurZ is read after the camera has reached its
        // target.
        yield return new WaitForSeconds(0.41f);
        CurZ = mCamera.transform.position.z;
        StageMgr.I.saidaoChange(Curlev);
        yield return null;
    }

    

    
}
