/*
 * Builds every config table from binary buffers supplied by the caller's loader and exposes each
 * one as a getter-only property that is set once in the constructor. Construction runs in two
 * phases. First, all seventeen tables are loaded and registered in one shared dictionary. Then
 * each table's Resolve receives that complete dictionary, so cross-table lookups do not depend on
 * load order. TranslateText later hands a single translator delegate to every table in turn.
 */
using System;
using System.Collections.Generic;

namespace FightGame
{
    public sealed class Tables
    {
        /// <summary>
        /// These properties are assigned only in the constructor. Once an instance exists, none of
        /// them is null or replaced.
        /// </summary>
        public VelsaRia.TbAI TbAI { get; }
        public VelsaRia.TbGood TbGood { get; }
        public VelsaRia.TbStage TbStage { get; }
        public VelsaRia.TbSystermSet TbSystermSet { get; }
        public VelsaRia.TbUIParam TbUIParam { get; }
        public VelsaRia.TbScene TbScene { get; }
        public VelsaRia.TbWeapon TbWeapon { get; }
        public VelsaRia.TbPlayerAtt TbPlayerAtt { get; }
        public VelsaRia.TbDailyPurchase TbDailyPurchase { get; }
        public VelsaRia.TbSkin TbSkin { get; }
        public VelsaRia.TbChest TbChest { get; }
        public VelsaRia.TbRank TbRank { get; }
        public VelsaRia.TbLevel TbLevel { get; }
        public VelsaRia.TbEffect TbEffect { get; }
        public VelsaRia.TbSaiDao TbSaiDao { get; }
        public VelsaRia.TbGailv TbGailv { get; }
        public VelsaRia.TbGailvchi TbGailvchi { get; }

        /// <summary>
        /// The loader turns a lowercase file key into that table's buffer. If the loader or any
        /// table constructor throws, construction aborts and no Tables instance is produced, so
        /// callers never see a half-loaded set.
        /// </summary>
        public Tables(Func<string, Bright.Serialization.ByteBuf> loader)
        {
            // Resolve looks tables up by these "VelsaRia.X" keys, so they must match the type
            // names exactly. Add throws on a duplicate key.
            var tables = new Dictionary<string, object>();
            // Every table follows the same pattern. It is built from the buffer keyed by its
            // lowercased namespace and type name joined with an underscore, then registered under
            // its dotted type name. A new table needs both keys to be right, plus lines in the
            // resolve and translate blocks.
            TbAI = new VelsaRia.TbAI(loader("velsaria_tbai"));
            tables.Add("VelsaRia.TbAI", TbAI);
            TbGood = new VelsaRia.TbGood(loader("velsaria_tbgood"));
            tables.Add("VelsaRia.TbGood", TbGood);
            TbStage = new VelsaRia.TbStage(loader("velsaria_tbstage"));
            tables.Add("VelsaRia.TbStage", TbStage);
            TbSystermSet = new VelsaRia.TbSystermSet(loader("velsaria_tbsystermset"));
            tables.Add("VelsaRia.TbSystermSet", TbSystermSet);
            TbUIParam = new VelsaRia.TbUIParam(loader("velsaria_tbuiparam"));
            tables.Add("VelsaRia.TbUIParam", TbUIParam);
            TbScene = new VelsaRia.TbScene(loader("velsaria_tbscene"));
            tables.Add("VelsaRia.TbScene", TbScene);
            TbWeapon = new VelsaRia.TbWeapon(loader("velsaria_tbweapon"));
            tables.Add("VelsaRia.TbWeapon", TbWeapon);
            TbPlayerAtt = new VelsaRia.TbPlayerAtt(loader("velsaria_tbplayeratt"));
            tables.Add("VelsaRia.TbPlayerAtt", TbPlayerAtt);
            TbDailyPurchase = new VelsaRia.TbDailyPurchase(loader("velsaria_tbdailypurchase"));
            tables.Add("VelsaRia.TbDailyPurchase", TbDailyPurchase);
            TbSkin = new VelsaRia.TbSkin(loader("velsaria_tbskin"));
            tables.Add("VelsaRia.TbSkin", TbSkin);
            TbChest = new VelsaRia.TbChest(loader("velsaria_tbchest"));
            tables.Add("VelsaRia.TbChest", TbChest);
            TbRank = new VelsaRia.TbRank(loader("velsaria_tbrank"));
            tables.Add("VelsaRia.TbRank", TbRank);
            TbLevel = new VelsaRia.TbLevel(loader("velsaria_tblevel"));
            tables.Add("VelsaRia.TbLevel", TbLevel);
            TbEffect = new VelsaRia.TbEffect(loader("velsaria_tbeffect"));
            tables.Add("VelsaRia.TbEffect", TbEffect);
            TbSaiDao = new VelsaRia.TbSaiDao(loader("velsaria_tbsaidao"));
            tables.Add("VelsaRia.TbSaiDao", TbSaiDao);
            TbGailv = new VelsaRia.TbGailv(loader("velsaria_tbgailv"));
            tables.Add("VelsaRia.TbGailv", TbGailv);
            TbGailvchi = new VelsaRia.TbGailvchi(loader("velsaria_tbgailvchi"));
            tables.Add("VelsaRia.TbGailvchi", TbGailvchi);
            // Resolving starts only after all seventeen tables are registered. A Resolve call
            // placed inside the load block would receive a dictionary still missing the tables
            // added after it.
            TbAI.Resolve(tables);
            TbGood.Resolve(tables);
            TbStage.Resolve(tables);
            TbSystermSet.Resolve(tables);
            TbUIParam.Resolve(tables);
            TbScene.Resolve(tables);
            TbWeapon.Resolve(tables);
            TbPlayerAtt.Resolve(tables);
            TbDailyPurchase.Resolve(tables);
            TbSkin.Resolve(tables);
            TbChest.Resolve(tables);
            TbRank.Resolve(tables);
            TbLevel.Resolve(tables);
            TbEffect.Resolve(tables);
            TbSaiDao.Resolve(tables);
            TbGailv.Resolve(tables);
            TbGailvchi.Resolve(tables);
        }

        /// <summary>
        /// The translator is forwarded unchanged to each table. Because the constructor guarantees
        /// every property is set, this can run any time after construction, and each call reaches
        /// all seventeen tables.
        /// </summary>
        public void TranslateText(Func<string, string, string> translator)
        {
            TbAI.TranslateText(translator);
            TbGood.TranslateText(translator);
            TbStage.TranslateText(translator);
            TbSystermSet.TranslateText(translator);
            TbUIParam.TranslateText(translator);
            TbScene.TranslateText(translator);
            TbWeapon.TranslateText(translator);
            TbPlayerAtt.TranslateText(translator);
            TbDailyPurchase.TranslateText(translator);
            TbSkin.TranslateText(translator);
            TbChest.TranslateText(translator);
            TbRank.TranslateText(translator);
            TbLevel.TranslateText(translator);
            TbEffect.TranslateText(translator);
            TbSaiDao.TranslateText(translator);
            TbGailv.TranslateText(translator);
            // This follows the same order as loading and resolving. Keeping the three blocks
            // aligned makes a missing table easy to spot.
            TbGailvchi.TranslateText(translator);
        }
    }
}
