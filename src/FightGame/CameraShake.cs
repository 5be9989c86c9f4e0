using UnityEngine;

namespace FightGame
{
    /// <summary>
    /// 相机震动：在time秒内让相机在原位置附近range范围内随机抖动，结束后回到原位置（z不动，相机拉远的动画不受影响）
    /// </summary>
    public class CameraShake : MonoBehaviour
    {
        float shakeTime = 0;
        float shakeRange = 0;
        Vector3 originPos;

        public void ShakeFor(float time, float range)
        {
            if (shakeTime <= 0)
            {
                originPos = transform.localPosition;
            }
            shakeTime = time;
            shakeRange = range;
        }

        void Update()
        {
            if (shakeTime <= 0)
            {
                return;
            }
            shakeTime -= Time.deltaTime;
            if (shakeTime > 0)
            {
                transform.localPosition = new Vector3(originPos.x + Random.Range(-shakeRange, shakeRange), originPos.y + Random.Range(-shakeRange, shakeRange), transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(originPos.x, originPos.y, transform.localPosition.z);
            }
        }
    }
}
