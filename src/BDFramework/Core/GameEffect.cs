/*
 * Spawns configured visual effects and destroys them when their configured duration runs out. Play
 * looks an id up in the effect config table and finds the prefab by name in the PrefabAsset that
 * Init loads. It instantiates the prefab under a parent, applies position, rotation and scale, and
 * records it with an end time in CurEffects. Each Update while the game state is START_GAME moves
 * expired entries to disEffects, then deactivates and destroys them. Init must run before Play and
 * before the first START_GAME frame, because it creates both lists and loads the asset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using BDFramework.Core.Tools;
using BDFramework.Mgr;
using UnityEngine.Events;
using BDFramework;
using FightGame.VelsaRia;
using BDFramework.Asset;

namespace BDFramework.Core
{
    /// <summary>
    ///游戏特效
    /// </summary>
    public class GameEffect : MonoBehaviour
    {

        /// <summary>
        /// Live effects; each entry holds its spawned object and the Time.time at which Update
        /// removes it.
        /// </summary>
        private List<EffectEX> CurEffects;
        private PrefabAsset m_Asset;
        private bool loopdeteted = false;
        private int mark = -1;

        //回收的特效集合
        private List<EffectEX> disEffects;
        /// <summary>
        /// Record for one spawned effect: a random EffectId, its config id and row, the
        /// instantiated object, and its start and end in Time.time seconds.
        /// </summary>
        public class EffectEX
        {

            public int EffectId;
            public int EffectConfigId;
            public Transform Parent;
            public GameObject Effect;
            public float StartTime;
            public float EndTime;
            public effectitem ConfigItem;

        }

        private void Awake()
        {
            // Registers this component as Effect.I, the handle GameWorld uses to call Init.
            Effect.I = this;
        }
        private void Start()
        {

        }
        /// <summary>
        /// Have and CurItem are scratch fields that each Play lookup overwrites.
        /// </summary>
        private bool Have = false;
        private effectitem CurItem;
        private void Update()
        {

            if (FightGame.GameState.State == FightGame.GameEnum.START_GAME)
            {
                if (CurEffects != null && CurEffects.Count > 0)
                {
                    loopdeteted = true;
                    mark = -1;
                }
                // This loop reads CurEffects without a null check, so Init must run before the
                // state reaches START_GAME. Walking backwards stops RemoveAt from shifting entries
                // that have not been visited yet.
                for (int i = CurEffects.Count - 1; i >= 0; --i)
                {
                    var effect = CurEffects[i];
                    // The comparison is strict: an effect with EndTime 12.0 survives a frame at
                    // exactly 12.0 and goes on the next one.
                    if (effect.EndTime < Time.time)
                    {
                        disEffects.Add(effect);
                        CurEffects.RemoveAt(i);
                    }
                }
                // Expired effects are destroyed in a second pass after the scan, and the list is
                // emptied as it goes.
                if (disEffects != null && disEffects.Count > 0)
                {
                    for (int i = disEffects.Count - 1; i >= 0; --i)
                    {
                        var effect = disEffects[i];
                        RemoveEffect(effect);
                        disEffects.RemoveAt(i);
                    }
                }
            }
        }
        public void Init()
        {
            // Reads the effect table and discards the value; a missing table throws here rather
            // than later in Play.
            _ = Config.I.GameTables.TbEffect.DataList;
            CurEffects = new List<EffectEX>();
            disEffects = new List<EffectEX>();
            // The asset named PrefabAsset supplies the effect prefabs, matched by m_PrefabItemName
            // against the config Prefabname.
            m_Asset = Assett.I.GetAsset<PrefabAsset>("PrefabAsset");
            Debug.Log(">>>>：GameEffect Init()");
        }

        #region Effect 特效
        public void Play(int effectConfigId, Transform parent)
        {
            Play(effectConfigId, parent, Vector3.zero);

        }
        /// <summary>
        /// A linear scan of the effect table picks the first row with this id. With no such row, or
        /// no prefab of that name, it logs and spawns nothing.
        /// </summary>
        public void Play(int effectConfigId, Transform parent, Vector3 pos)
        {

            Have = false;
            foreach (var item in Config.I.GameTables.TbEffect.DataList)
            {
                if (item.Id == effectConfigId)
                {
                    Have = true;
                    CurItem = item;
                    break;
                }
            }
            if (!Have)
            {
                BDLog.Log(BDLog.Tag_Main, "请求播放的特效没有找到配置id！！！");
                return;
            }
            var effectAsset = m_Asset.m_Assets.Where(x => x.m_PrefabItemName.Equals(CurItem.Prefabname)).FirstOrDefault();
            if (effectAsset == null)
            {
                BDLog.Log(BDLog.Tag_Main, "配置的特效再PrefabAsset没找到！！！");
                return;
            }

            EffectEX ex = new EffectEX();
            var gb = GameObject.Instantiate(effectAsset.PrefabItemOb, parent);
            // A Worldorlocal value of 0 sets world position; any other value sets position
            // relative to the parent.
            if (CurItem.Worldorlocal == 0)
            {
                // Vector3.zero means no override, so the config Pos is used. With Pos (0,1,0),
                // Play(id, p) puts the effect at (0,1,0), while any non-zero pos wins; an explicit
                // zero also falls back to Pos.
                if (pos.Equals(Vector3.zero))
                {
                    gb.transform.position = CurItem.Pos;
                }
                else
                {
                    gb.transform.position = pos;
                }
            }
            else
            {
                if (pos.Equals(Vector3.zero))
                {
                    gb.transform.localPosition = CurItem.Pos;
                }
                else
                {
                    gb.transform.localPosition = pos;
                }
            }

            // Config Euler angles and scale are applied locally, whichever space the position
            // used.
            gb.transform.localRotation = Quaternion.Euler(CurItem.Qua.x, CurItem.Qua.y, CurItem.Qua.z);
            gb.transform.localScale = new Vector3(CurItem.Scale.x, CurItem.Scale.y, CurItem.Scale.z);
            // Integer Range excludes the upper bound, so ids fall in 100000 to 899999.
            ex.EffectId = UnityEngine.Random.Range(100000, 900000);
            ex.EffectConfigId = CurItem.Id;
            ex.StartTime = Time.time;
            // Dua is in seconds: an effect spawned at Time.time 10 with Dua 2 gets EndTime 12, and
            // Update destroys it on the first frame after 12.
            ex.EndTime = ex.StartTime + CurItem.Dua;
            ex.ConfigItem = CurItem;
            ex.Effect = gb;
            gb.SetActive(true);
            CurEffects.Add(ex);
        }
        /// <summary>
        /// Removes every CurEffects entry with this id, then deactivates and destroys the object of
        /// the last match found. Because the scan runs backwards, that is the match with the lowest
        /// index.
        /// </summary>
        private void RemoveEffect(int effectid)
        {
            if (CurEffects != null && CurEffects.Count > 0)
            {
                EffectEX rmEx = null;
                for (int i = CurEffects.Count - 1; i >= 0; --i)
                {
                    var effect = CurEffects[i];
                    if (effect.EffectId == effectid)
                    {
                        rmEx = effect;
                        CurEffects.RemoveAt(i);
                    }
                }
                rmEx.Effect.SetActive(false);
                Destroy(rmEx.Effect.gameObject);
            }
        }
        /// <summary>
        /// Deactivates before Destroy so the object disappears at once; Destroy itself completes
        /// after the current update.
        /// </summary>
        private void RemoveEffect(EffectEX ex)
        {
            ex.Effect.SetActive(false);
            Destroy(ex.Effect.gameObject);
        }
        #endregion
    }
}
